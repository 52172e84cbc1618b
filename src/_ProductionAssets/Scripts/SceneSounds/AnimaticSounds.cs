/*
 * Stores the most recently awoken instance in a static field. It forwards generic sound requests
 * to its SoundPlayer, passing the position and a fixed 0.9.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Sounds/Animatic Sound Manager")]
public class AnimaticSounds : MonoBehaviour
{
	public SoundPlayer player;
	
	public static AnimaticSounds instance;
	
	public bool debugSoundTriggers = true;
	
	public void Awake()
	{
		instance = this;
	}
	
	public void PlaySoundGeneric(string sound, Vector3 pos)
	{
		player.Play(sound, pos, 0.9f);
	}
}
