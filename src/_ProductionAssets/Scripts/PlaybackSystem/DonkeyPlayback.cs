/*
 * On every time reset, creates a replay object from the prefab that plays back the run the
 * donkey's recorder just captured. It then resets that recorder so a new run is recorded. In
 * sandbox mode the oldest replays are destroyed, so at most sandboxDonkeyReplayLimit remain.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DonkeyPlayback : MonoBehaviour
{
	public int sandboxDonkeyReplayLimit = 10;
	
	public PlaybackPlayer donkeyPlaybackPrefab;
	public ArrayList replayDonkeys = new ArrayList();
	private PlaybackRecorder donkeyRecorder;
	
	public void Start()
	{
		donkeyRecorder = Donkey.use.recorder;
		Messenger.instance.Listen("time", this);
		PlaybackManager.use.playbackState = EnumPlaybackStates.forward;
	}
	
	public void _TimeReset(MessageTimeReset msg)
	{
		PlaybackPlayer newDonkey = (PlaybackPlayer)Instantiate(donkeyPlaybackPrefab);
		// This must come before donkeyRecorder.Reset(), which assigns a fresh PlaybackData. The
		// replay therefore keeps the finished run's data and not the new empty one.
		newDonkey.playbackData = donkeyRecorder.playbackData;
		replayDonkeys.Add(newDonkey);
		
		if(Global.use.isSandbox) {
			// Index 0 is the oldest replay, because new ones are appended at the end.
			while(replayDonkeys.Count > sandboxDonkeyReplayLimit) {
				PlaybackPlayer d = (PlaybackPlayer)replayDonkeys[0];
				Destroy(d.gameObject);
				replayDonkeys.RemoveAt(0);
			}
		}
		donkeyRecorder.Reset();
	}
}
