/*
 * Records its object's transform and animation states into a PlaybackData, stamped with the shared
 * clock time, at a fixed step interval. It does not record while tracking is off or during
 * reverse. RecordAction appends timed named actions. Reset runs at Start and from DonkeyPlayback.
 * It replaces playbackData with a fresh object seeded with the current pose and a
 * "TransformPlaybackStart" action.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaybackRecorder : MonoBehaviour
{
	public bool trackTransform = true;
	
	public Animation animationC;
	
	[HideInInspector]
	public PlaybackData playbackData;
	
	private int fixedUpdateIntervalCountdown = 0;
	
	private Transform transformC;
	private float startTime = 0f;
	
	public void Start()
	{
		transformC = transform;
		
		Messenger.instance.Listen("time", this);
		
		Reset();
	}
	
	public void FixedUpdate()
	{
		if (!trackTransform)
			return;
		
		if (PlaybackManager.use.playbackState == EnumPlaybackStates.reverse)
			return;
		
		// Because of the post-decrement, a sample is taken when the counter goes below zero. With
		// an interval of 5, the checks see 5, 4, 3, 2, 1, 0 and then -1, so one sample is taken
		// every 7 steps.
		if (fixedUpdateIntervalCountdown-- < 0) {
			fixedUpdateIntervalCountdown = PlaybackManager.use.fixedUpdateInterval;
			
			if (animationC) {
				foreach (AnimationState anim in animationC) {
					// This relies on Reset having added an entry for every animation state; a
					// state without one yields a null cast here.
					AnimationData animData = (AnimationData)playbackData.animationsData[anim.name];
					animData.data.Add(new AnimationDataPoint(anim.weight, anim.time));
				}
			}
			
			playbackData.transformData.Add(new TransformDataPoint(PlaybackManager.use.playbackTime, transformC.position, transformC.rotation));
		}
	}
	
	public void RecordAction(string action, object data) {
		playbackData.actionData.Add(new ActionDataPoint(PlaybackManager.use.playbackTime, action, data));
	}
	
	public void RecordAction(string action) {
		RecordAction(action, null);
	}
	
	public void Reset() {
		startTime = Time.time;
		
		// For example, 30 / (0.02 * 5) = 300 with a 0.02-second fixed step. This is only a
		// capacity hint for the lists.
		int estimatedDataPoints = Mathf.FloorToInt(PlaybackManager.use.autoResetTimer / (Time.fixedDeltaTime * PlaybackManager.use.fixedUpdateInterval));
		playbackData = new PlaybackData(estimatedDataPoints);
		
		if (animationC) {
			foreach (AnimationState anim in animationC) {
				AnimationData animData = new AnimationData(anim.name, estimatedDataPoints);
				animData.data.Add(new AnimationDataPoint(anim.weight, anim.time));
				playbackData.animationsData.Add(anim.name, animData);
			}
		}
		
		// Seeding one sample at reset time guarantees the player always has at least one transform
		// point.
		playbackData.transformData.Add(new TransformDataPoint(PlaybackManager.use.playbackTime, transformC.position, transformC.rotation));
		RecordAction("TransformPlaybackStart");
	}
}
