/*
 * Keeps one music player alive. It plays a random song at start unless music is muted, and can
 * fade the current song out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MusicManager : MonoBehaviour {
	
	public static MusicManager instance;
	private AudioSource audioC;
	
	private AudioClip currentSong;
	public AudioClip[] song;
	
	public void  Awake (){
		// A later copy destroys its own GameObject, so the first instance keeps the AudioSource.
		if(instance){
		    Destroy(gameObject);
		}else{
			instance=this;
			audioC=audio;
		}
	}

	
	public void  Start (){
		if(!Global.use.muteMusic){
			PlaySong(song[UnityEngine.Random.Range(0, song.Length)]);
		}
	}
	
	// playing methods
	public void  PlaySong ( AudioClip songToPlay){
		audioC.clip=songToPlay;
		audioC.Play();
		currentSong=songToPlay;
	}
	
	public  IEnumerator StopSong () {
		 var origVol = audioC.volume;
	    var flFadeTime=.75f;
	    var volume = 1.0f;
		// Each frame the volume falls by deltaTime/0.75, reaching zero after about 0.75 s. The
		// original volume is then restored so the next song plays at full level.
		while (volume > 0.0) {
			audioC.volume = origVol * volume;
			yield return null;
			volume -= Time.deltaTime / flFadeTime;
		}
		
		audioC.Stop();
		audioC.volume = origVol;
	}
	
}
