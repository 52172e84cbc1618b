/*
 * Replays a PlaybackData on its object by following the shared playbackTime clock. Unless paused,
 * each FixedUpdate finds the two transform samples around the current time and interpolates
 * position and rotation between them. It also poses the animation states from the matching
 * animation samples. Recorded actions fire as "PB_" messages on the object as the clock passes
 * them, in either direction. transformPlaybackIndex and actionPlaybackIndex are cursors kept
 * between steps, so each search starts where the last one ended. playbackData must be assigned
 * before Start runs.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaybackPlayer : MonoBehaviour
{
	public Animation animationC;
	
	[HideInInspector]
	public PlaybackData playbackData;
	
	private Transform transformC;
	/// <summary>
	/// This is the cursor into transformData. It is walked backwards or forwards from its last
	/// value, depending on which side of the clock the sample lies.
	/// </summary>
	private int transformPlaybackIndex = 0;
	
	private int actionPlaybackIndex = 0;
	
	public void Awake()
	{
		transformC = transform;
	}
	
	public void Start()
	{
		// Only one TransformDataPoint, just copy the transform only.
		if (playbackData.transformData.Count == 1) {
			TransformDataPoint transformDataPoint = (TransformDataPoint)playbackData.transformData[0];
			transformC.position = transformDataPoint.position;
			transformC.rotation = transformDataPoint.rotation;
		}
		else
			DoTransformPlayback();
		
		Messenger.instance.Listen("time", this);
		
		// This places the action cursor for the current clock before the first FixedUpdate.
		// PlaybackRecorder.Reset always records one action, so data from a recorder never has an
		// empty action list here.
		UpdateActionIndex();
		
		// Disable all animations by default.
		if (animationC) {
			// The states stay disabled, so only the explicit Sample in DoTransformPlayback poses
			// the model.
			foreach (AnimationState anim in animationC) {
				anim.enabled = false;
			}
		}
	}
	
	public void _TimeReset(MessageTimeReset msg)
	{
		if (playbackData.transformData.Count == 1) {
			TransformDataPoint transformDataPoint = (TransformDataPoint)playbackData.transformData[0];
			transformC.position = transformDataPoint.position;
			transformC.rotation = transformDataPoint.rotation;
		}
		else
			DoTransformPlayback();
		
		// Zeroing after the playback call means the next step scans forward from the first sample.
		transformPlaybackIndex = 0;
		actionPlaybackIndex = 0;
	}
	
	public void FixedUpdate()
	{
		if (PlaybackManager.use.playbackState == EnumPlaybackStates.pause)
			return;
		
		DoTransformPlayback();
		DoActionPlayback();
	}
	
	private void DoTransformPlayback()
	{
		if (playbackData.transformData.Count == 1)
			return;
		
		TransformDataPoint data = (TransformDataPoint)playbackData.transformData[transformPlaybackIndex];
		// The clock has moved back, for example in reverse or after a reset, so walk back to the
		// last sample at or before it.
		while (data.time > PlaybackManager.use.playbackTime) {
			transformPlaybackIndex--;
			if (transformPlaybackIndex < 0) {
				data = null;
				break;
			}
			data = (TransformDataPoint)playbackData.transformData[transformPlaybackIndex];
		}
		// At the final sample there is nothing later to interpolate toward, so the pose is left
		// unchanged.
		if (transformPlaybackIndex == playbackData.transformData.Count - 1)
			return;
		
		// The clock is earlier than every sample, so use the first segment; InverseLerp then
		// clamps the parameter to 0.
		if (data == null) {
			transformPlaybackIndex = 0;
			data = (TransformDataPoint)playbackData.transformData[transformPlaybackIndex];
		}
		
		TransformDataPoint nextData = (TransformDataPoint)playbackData.transformData[transformPlaybackIndex + 1];
		while (nextData.time < PlaybackManager.use.playbackTime) {
			// If advancing would leave no next sample, hold the final sample's pose instead of
			// interpolating.
			if (++transformPlaybackIndex + 1 > playbackData.transformData.Count - 1) {
				data = (TransformDataPoint)playbackData.transformData[transformPlaybackIndex];
				nextData = null;
				break;
			}
			data = (TransformDataPoint)playbackData.transformData[transformPlaybackIndex];
			nextData = (TransformDataPoint)playbackData.transformData[transformPlaybackIndex + 1];
		}
		
		if (nextData == null) {
			transformC.position = data.position;
			transformC.rotation = data.rotation;
		}
		else {
			// For samples at 0, 0.5 and 1.0 with the clock at 0.7, the loops settle on index 1.
			// The parameter is then (0.7-0.5)/(1.0-0.5) = 0.4.
			float lerpParam = Mathf.InverseLerp(data.time, nextData.time, PlaybackManager.use.playbackTime);
			transformC.position = Vector3.Lerp(data.position, nextData.position, lerpParam);
			transformC.rotation = Quaternion.Slerp(data.rotation, nextData.rotation, lerpParam);
			
			if (!animationC)
				return;
			
			foreach (AnimationState anim in animationC) {
				AnimationData animData = (AnimationData)playbackData.animationsData[anim.name];
				// Animation samples share the transform index. The recorder adds one animation
				// point per state each time it adds a transform point, which keeps the lists
				// aligned.
				AnimationDataPoint animDataPoint = (AnimationDataPoint)animData.data[transformPlaybackIndex];
				AnimationDataPoint animDataPointNext = (AnimationDataPoint)animData.data[transformPlaybackIndex + 1];
				
				if (anim.enabled != true)
					anim.enabled = true;
				anim.weight = Mathf.Lerp(animDataPoint.weight, animDataPointNext.weight, lerpParam);
				anim.time = Mathf.Lerp(animDataPoint.animationTime, animDataPointNext.animationTime, lerpParam);
			}
			
			// States are enabled only long enough for Sample to apply them, then disabled again.
			animationC.Sample();
			foreach (AnimationState anim in animationC) {
				anim.enabled = false;
			}
		}
	}
	
	private void UpdateActionIndex()
	{
		ActionDataPoint data = null;
		
		switch (PlaybackManager.use.playbackState) {
			case EnumPlaybackStates.forward:
				actionPlaybackIndex = 0;
				data = playbackData.actionData[actionPlaybackIndex] as ActionDataPoint;
				// In forward, the cursor stops at the first action not yet earlier than the clock.
				// If every action is earlier, it ends at Count.
				while (data.time < PlaybackManager.use.playbackTime) {
					if (++actionPlaybackIndex >= playbackData.actionData.Count)
						return;
					data = playbackData.actionData[actionPlaybackIndex] as ActionDataPoint;
				}
				break;
			case EnumPlaybackStates.reverse:
				// In reverse, the cursor stops at the last action not later than the clock. If
				// every action is later, it ends at -1.
				actionPlaybackIndex = playbackData.actionData.Count - 1;
				data = playbackData.actionData[actionPlaybackIndex] as ActionDataPoint;
				while (data.time > PlaybackManager.use.playbackTime) {
					if (--actionPlaybackIndex < 0)
						return;
					data = playbackData.actionData[actionPlaybackIndex] as ActionDataPoint;
				}
				break;
		}
	}
	
	private void DoActionPlayback()
	{
		ActionDataPoint data = null;
		
		switch (PlaybackManager.use.playbackState) {
			case EnumPlaybackStates.forward:
				// Reverse playback can leave the cursor at -1, so it is clamped back into range
				// before indexing.
				if (actionPlaybackIndex < 0)
					actionPlaybackIndex = 0;
				if (actionPlaybackIndex >= playbackData.actionData.Count)
					return;
				data = playbackData.actionData[actionPlaybackIndex] as ActionDataPoint;
				// Every action the clock has already passed is sent, so several can fire in one
				// physics step.
				while (data.time < PlaybackManager.use.playbackTime) {
					SendAction(data);
					if (++actionPlaybackIndex >= playbackData.actionData.Count)
						return;
					data = playbackData.actionData[actionPlaybackIndex] as ActionDataPoint;
				}
				break;
			case EnumPlaybackStates.reverse:
				if (actionPlaybackIndex >= playbackData.actionData.Count)
					actionPlaybackIndex = playbackData.actionData.Count - 1;
				if (actionPlaybackIndex < 0)
					return;
				data = playbackData.actionData[actionPlaybackIndex] as ActionDataPoint;
				while (data.time > PlaybackManager.use.playbackTime) {
					SendAction(data);
					if (--actionPlaybackIndex < 0)
						return;
					data = playbackData.actionData[actionPlaybackIndex] as ActionDataPoint;
				}
				break;
		}
	}
	
	private void SendAction(ActionDataPoint actionDataPoint) {
		// For example, the recorder's "TransformPlaybackStart" action becomes the message
		// "PB_TransformPlaybackStart". Rewindable defines a handler for that message.
		string action = "PB_" + actionDataPoint.action;
		SendMessage(action, actionDataPoint, SendMessageOptions.DontRequireReceiver);
		if (PlaybackManager.use.debug)
			Debug.Log("Action " + action + " sent on " + gameObject.name + " (" + PlaybackManager.use.playbackState + ")");
	}
}
