/*
 * Resets playback and starts achievement 207 when a collider tagged Donkey enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class EscapeCompoundTrigger : MonoBehaviour
{

	public void OnTriggerEnter(Collider other){
		if(other.collider.tag == "Donkey"){
			PlaybackManager.use.Reset();
			EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(207));
		}
	}
}
