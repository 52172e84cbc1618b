/*
 * Title music that plays at start unless muted, follows mute toggles, and destroys itself when a
 * level other than "Title" loads.
 */
using UnityEngine;

[System.Serializable]
public class IntroMusic : MonoBehaviour {

	private bool lastMuteMusic=false;
	public void  Awake (){
		
	}
	
	public void  OnLevelWasLoaded (){
			
		if(Application.loadedLevelName!="Title"){
			audio.Stop();
			Destroy(gameObject);
			
		}
	}
	
	public void  Start (){
		lastMuteMusic=Global.use.muteMusic;
		if(Global.use.muteMusic)
			return;
		
		audio.Play();
	}
	
	public void  Update (){
		// Comparing with the last value seen makes Play or Stop run once per change, not every
		// frame.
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
