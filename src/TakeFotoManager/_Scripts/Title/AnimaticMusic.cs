/*
 * Music for the "Animatics" level. It starts 1.1 s after Start unless muted, follows later mute
 * toggles, and removes itself when another level loads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AnimaticMusic : MonoBehaviour {

	private bool lastMuteMusic=false;
	public void  Awake (){
		
	}
	
	public void  OnLevelWasLoaded (){
			
		// Any level other than "Animatics" stops the music and destroys this object.
		if(Application.loadedLevelName!="Animatics"){
			audio.Stop();
			Destroy(gameObject);
			
		}
	}
	
	public IEnumerator  Start (){
		lastMuteMusic=Global.use.muteMusic;
		if(!Global.use.muteMusic){
			yield return new WaitForSeconds(1.1f);
			// Rechecks mute and isPlaying after the delay, because Update may already have started
			// or muted playback.
			if(!Global.use.muteMusic && !audio.isPlaying) audio.Play();
		}
	}
	
	public void  Update (){
		// Acts only when the flag differs from the last value seen, so Play and Stop run once per
		// toggle.
		if(lastMuteMusic!=Global.use.muteMusic){
			if(Global.use.muteMusic){
				audio.Stop();
			}else{
				audio.Play();
			}
			lastMuteMusic=Global.use.muteMusic;
		}
	}


}
