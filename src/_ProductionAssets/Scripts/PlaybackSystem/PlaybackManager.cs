/*
 * A singleton that owns the shared playbackTime clock read by recorders and players. FixedUpdate
 * advances the clock in forward state and lowers it by an accelerating amount in reverse; pause
 * leaves it unchanged. Update calls Reset when the Reset button is pressed before the game timer
 * finishes, or when the clock passes autoResetTimer. After the timer finishes, the button only
 * plays a buzz.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaybackManager : MonoBehaviour
{
	public bool debug = false;
	
	public float autoResetTimer = 30;
	public int fixedUpdateInterval = 5;
	
	public float reverseSpeedMultiplier = 1f;
	public float reverseSpeedMultiplierAcceleration = 15f;
	private float acceleratedReverseSpeedMultiplier = 0;
	
	[HideInInspector]
	public float playbackTime = 0f;
	[HideInInspector]
	public EnumPlaybackStates playbackState = EnumPlaybackStates.pause;
	
	public static PlaybackManager use;
	
	public void Awake()
	{
		// A second instance disables and destroys itself, so use always points to the first one.
		if (use) {
			enabled = false;
			Destroy(this);
		}
		else {
			use = this;
		}
	}
	
	public void Start()
	{
		Messenger.instance.Listen("time", this);
	}
	
	public void Update()
	{
		if (playbackState == EnumPlaybackStates.forward) {
			if ((Input.GetButtonDown("Reset") && !GameOver.timerFinished) || playbackTime > autoResetTimer)
				Reset();
			if (Input.GetButtonDown("Reset") && GameOver.timerFinished)
				GameSounds.instance.ResetBuzz();
		}
	}
	
	public void Reset() {
		playbackTime = 0f;
		// playbackTime is already zero when this message is created for the "time" listeners'
		// _TimeReset handlers.
		new MessageTimeReset();
	}
	
	public void FixedUpdate()
	{
		switch (playbackState) {
			case EnumPlaybackStates.forward:
				playbackTime += Time.deltaTime;
				break;
			case EnumPlaybackStates.reverse:
				// The multiplier starts at 0, so the clock barely moves at first. It then grows by
				// 15 per second; after 0.2 seconds of reverse it is 3, and the clock runs
				// backwards three times as fast.
				playbackTime -= Time.deltaTime * acceleratedReverseSpeedMultiplier;
				acceleratedReverseSpeedMultiplier += reverseSpeedMultiplierAcceleration * Time.deltaTime;
				break;
		}
	}
}
