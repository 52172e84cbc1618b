/*
 * Disables itself with a warning at Start. _TimeRewind attaches a PlaybackPlayer fed by the
 * recorder's data and makes a non-kinematic rigidbody kinematic. _TimeReset resets the recorder,
 * removes that player and restores the rigidbody. PB_TransformPlaybackStart destroys the object
 * when reverse playback reaches the start action and destroyOnRewindStart is set.
 */
using System;
using UnityEngine;

// REWINDABLE NO LONGER USED.
// THIS CLASS IS DEPRECATED.

[Serializable]
public class Rewindable : MonoBehaviour
{
	public bool trackTransform = true;
	public bool destroyOnRewindStart = false;
	
	private PlaybackRecorder recorder;
	private PlaybackPlayer player;
	private bool isRigidbodyNonKinematic = false;
	
	public void Start()
	{
		Debug.LogWarning("Rewindable no longer used. Kill this component!", this);
		enabled = false;
	}
	
	public void _TimeRewind(MessageTimeRewind msg)
	{
		player = gameObject.AddComponent<PlaybackPlayer>();
		player.playbackData = recorder.playbackData;
		
		if (isRigidbodyNonKinematic)
			rigidbody.isKinematic = true;
	}
	
	public void _TimeReset(MessageTimeReset msg)
	{
		recorder.Reset();
		Destroy(player);
		
		if (isRigidbodyNonKinematic)
			rigidbody.isKinematic = false;
	}
	
	/// <summary>
	/// The name matches the "PB_" message that PlaybackPlayer sends for the recorder's start
	/// action.
	/// </summary>
	public void PB_TransformPlaybackStart(ActionDataPoint actionData) {
		if (destroyOnRewindStart && PlaybackManager.use.playbackState == EnumPlaybackStates.reverse) {
			Destroy(gameObject);
		}
	}
}
