/*
 * Global sound hub: a singleton that routes game events to named clips on one shared SoundPlayer.
 * Other components call its plain methods directly. Methods taking a message object are the
 * handlers for the "gameplay" and "time" channels it joins in Start. Update starts a ticking
 * AudioSource near the auto-reset deadline. _TimeReset stops all sounds and rearms that ticking.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
	[UnityEngine.AddComponentMenu("Sounds/Game Sound Manager")]
	public class GameSounds : MonoBehaviour{
		public SoundPlayer player;
		public bool debugSoundTriggers = true;
		
		public AudioSource tickingAudioSource;
		public float tickingClipLength = 9;
		private SoundEvent tickingEvent;
		/// <summary>
		/// Set once the ticking clip starts, so Update does not call Play again every frame. Only
		/// _TimeReset clears it.
		/// </summary>
		private bool ticking=false;
		
		
		public static GameSounds instance;
		private ScoreCombo combo;
		
		public void  Awake (){
			// Whichever instance wakes last becomes the global instance.
			instance = this;
		}
		public void  Start (){
			Messenger.instance.Listen("gameplay", this);
			Messenger.instance.Listen("time", this);
		}
		public void  PlaySoundGeneric (string sound,Vector3 pos){
			player.Play(sound, pos, .9f);
		}
		public void  Thwack (Vector3 pos){
			player.Play("thwack", pos, .9f);
		}
		
		public void  SwitchRepeatable (Vector3 pos){
			player.Play("switchEnter1", pos, .6f);
		}
		public void  SwitchEnter ( int donkeys, Vector3 pos) {
			
			// One to three donkeys pick the matching clip. Four plays nothing. Zero, negative or
			// more than four fall to the default and play the three-donkey clip.
			switch(donkeys){
			case 1:
				//do stuff for 1 donkey here
				player.Play("switchEnter1", pos, .6f); 
				break;
				
			case 2:
				//do stuff for 2 donkeys here
				player.Play("switchEnter2", pos, .6f);
				break;
			case 3:
				//do stuff for 3 donkeys here
				player.Play("switchEnter3", pos, .6f);
				break;
			case 4:
				break;
			default:
				player.Play("switchEnter3", pos, .6f);
				break;
			}
		}
		public IEnumerator SwitchActive (Vector3 pos){
			player.Play("switchEnter3", pos, .6f);
			yield return new WaitForSeconds (.1f);
		}
		
		public void  LaunchCannon (Vector3 pos){
			player.Play("launchThump", pos, .2f);
		}
		/// <summary>
		/// The scream is delayed 0.1 s after the call starts this coroutine.
		/// </summary>
		public IEnumerator DonkeyScream (Vector3 pos){
			yield return new WaitForSeconds (.1f);
			player.Play("donkeyScream", pos, .9f);
		}
		
		public void  SwitchExit (Vector3 pos){
			
		}
		public void  ResetBuzz (){
			
			player.Play("resetBuzz", .9f);
		}
		public IEnumerator _Collect (MessageCollect msg){

			Vector3 pos = msg.collectable.transform.position;
			player.Play("chomp", pos, 1.3f);
			
			// Stored in a field so the value is read after the 0.3 s wait, when the combo may have
			// grown.
			combo = (ScoreCombo)ScoreKeeper.instance.GetCombo("collect")  ;
			
			yield return new WaitForSeconds (.3f);
			
			// Combo 1 plays no extra sound. Otherwise the clip index is currentCombo/2 using
			// integer division, capped at 18: combo 7 gives "collect3", combo 40 gives
			// "collect18".
			if(combo.currentCombo>1){
				if(combo.currentCombo/2<18){
				player.Play(("collect" + combo.currentCombo/2), pos, .6f);
				}else{
					player.Play("collect18", pos, .6f);
				}
			}
		}
		public void  _ActiveSpawnPointChanged (MessageActiveSpawnPointChanged msg){
			player.Play("changeSpawnPoint", 1);
		}
		public void  _Kick (MessageKick msg){
			
			var pos=msg.kicked.transform.position;
			player.Play("thwack", pos, .9f);
			
		}
		public void  KickSwipe (Vector3 pos){
			player.Play("kickSwipe", pos, .6f);
			
		}
		public IEnumerator  _Destroy (MessageDestroy msg){
			
			Vector3 pos = msg.destroyable.transform.position;
			var destroyType=msg.destroyable.destroyType;
			
			// A crate gets a break sound, then a ring-out 0.2 s later. A fence gets one shatter
			// sound. Other destroy types are silent.
			if (destroyType == "crate") {
				player.Play("crateBreak", pos, 0.9f);
				
				yield return new WaitForSeconds(.2f);
				
				player.Play("crateRingOut", pos, 0.9f);
			}else if(destroyType=="fence"){
				player.Play("fenceShatter", pos, 0.9f);
			}
		}
		public void  MetalMove (Vector3 pos){
			
			player.Play("metalMove", pos, .9f);
		}
		public void  MetalStop (Vector3 pos){
		
		}
		public void  _TimeReset (MessageTimeReset msg){
			
			player.StopAll();
			player.Play("resetWarp", .9f);
			player.Play("reverseBray", .9f);
			
			ticking=false;
			tickingAudioSource.Stop();
			
		}
		
		
		public void Update(){
			// Starts ticking once the time left before auto-reset drops below the clip length.
			// With autoResetTimer 60, playbackTime 51.5 and length 9, the time left is 8.5, so the
			// clip plays.
			if(!ticking && PlaybackManager.use.autoResetTimer-PlaybackManager.use.playbackTime<tickingClipLength){
				tickingAudioSource.Play();
				ticking=true;
			}
		}
		public void  DonkeyLand (Vector3 pos){
			
			player.Play("donkeyLand", pos, .9f);
		}
		public void  DonkeyJump (Vector3 pos){
			player.Play("donkeyJump", pos, .9f);
			
		}
		public void  GenericHit (Vector3 pos){
			
			player.Play("genericHit", pos, 3f);
			
			
		}
		
	}
