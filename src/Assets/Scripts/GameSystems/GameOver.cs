/*
 * Ends the game at the first time reset that follows a finished timer: it saves the profile, sets
 * the static isGameOver flag and pauses playback. The Messenger calls _TimerFinished and
 * _TimeReset for the two channels Start listens to. Until the timer finishes, time resets only
 * replay.
 */
using UnityEngine;

[System.Serializable]
public class GameOver : MonoBehaviour
{
	static public bool timerFinished = false;
	static public bool isGameOver = false;
	
	public void Start(){
		//reset static fields to false
		//because static fields persist across scene loads
		timerFinished = false; 
		isGameOver = false;
		
		Messenger.use.Listen("time", this);
		Messenger.use.Listen("gameplay", this);
	}
	public void _TimeReset(MessageTimeReset msg){
		if(timerFinished){
			Evvivan.use.SaveProfile();
			isGameOver = true;
			PlaybackManager.use.playbackState = EnumPlaybackStates.pause;
		}
	}
	
	public void _TimerFinished(MessageTimerFinished msg){ timerFinished = true; }
	
}
