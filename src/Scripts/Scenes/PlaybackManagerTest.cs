/*
 * Logs a warning with this component as context when it wakes.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlaybackManagerTest : MonoBehaviour
{
	public void Awake()
	{
		Debug.LogWarning("Playback Manager Test", this);
	}
}
