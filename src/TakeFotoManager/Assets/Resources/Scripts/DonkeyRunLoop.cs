/*
 * Plays alternating right and left footstep sounds while the sibling DonkeyControls reports the
 * donkey grounded. Update recomputes the step spacing from normalized speed every frame. The
 * FootStep coroutine plays one step, then holds canPlayFootstep false until that spacing has
 * passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class DonkeyRunLoop : MonoBehaviour {
	private SoundPlayer player;
	private float stepPeriod;
	private bool canPlayFootstep = true;
	private DonkeyControls dc;
	private Transform donkey;
	private bool foot = true;
	
	public void  Start (){
		dc = (DonkeyControls) GetComponent(typeof(DonkeyControls));
		donkey=transform;
		player=GameSounds.instance.player;
	}
	

	public void  Update (){	
		var speed=dc.normalizedSpeed;
		if(dc.normalizedSpeed<.1){
			speed=.001f;
		}
		
		// Period shrinks as speed rises: speed 0.5 gives 0.34 s. Below 0.1 the speed is forced to
		// 0.001, giving 170 s. The wait loop rereads this value each frame.
		stepPeriod=.17f/speed;
		if (canPlayFootstep && dc.isGrounded){
			StartCoroutine(FootStep());
		}
	}
	public IEnumerator  FootStep (){
		
		
		if (foot){
			player.Play("footRight", donkey.position, .8f);
			foot=false;
		}else{
			player.Play("footLeft", donkey.position, .8f);
			foot=true;
		}
		
		canPlayFootstep = false;
		var tLastStepTime=Time.time;
		while(Time.time<tLastStepTime+stepPeriod){
			canPlayFootstep = false;
			yield return null;
		}
		canPlayFootstep = true;
	}

}
