/*
 * Singleton that plays the title menu's start and click sounds through its SoundPlayer.
 */
using UnityEngine;

[System.Serializable]
	[UnityEngine.AddComponentMenu("Sounds/Menu Sound Manager")]
	public class MenuSounds : MonoBehaviour{
		public SoundPlayer player;
		public bool debugSoundTriggers = true;
		
		
		public static MenuSounds instance;
		
		public void  Awake (){
			instance = this;
		}

		
		public void  MenuGameStart (){
			player.Play("gameStart", 1);
		}
		
		public void  MenuButtonClicked (){
			// One click plays two clips at once, a quiet click and a louder swish.
			player.Play("menuClicked", .1f);
			player.Play("menuSwish", 2.5f);
			
		}

		
	}
