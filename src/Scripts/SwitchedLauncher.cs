using UnityEngine;
using System.Collections;

[System.Serializable]
public class SwitchedLauncher : MonoBehaviour {

	public Animation anim;
	public Transform aimer;
	
	public SwitchTriggerStay trigger;
	
	Donkey donkey;
	public float force;
	
	Vector3 launchVector = Vector3.zero;
	
	public float launchDuration = 2.0f;
	float launchPercent = 0.0f;
	
	GameObject theDonkey;
	
	public void Start(){
		// Listening for "time" lets _TimeReset stop a running launch.
		Messenger.use.Listen("time", this);
		anim["fire"].enabled = true;
		// The first object tagged Donkey at Start, used only for the sound distance check.
		theDonkey = GameObject.FindWithTag("Donkey");
		
	}

	public void FixedUpdate(){ 
		// Cleared every physics step and refilled by OnTriggerStay. It is only set while a
		// non-playback donkey is inside.
		donkey = null; 
	}
	
	public void OnTriggerStay(Collider col){
		if( col.gameObject.CompareTag("Donkey") && !col.gameObject.GetComponent(typeof(PlaybackPlayer)) )
			donkey = (Donkey)col.gameObject.GetComponent(typeof(Donkey));
	}
	
	public IEnumerator Launch( Donkey donkeyToLaunch ){
		
		GameObject localDonkey = GameObject.FindWithTag("Donkey");
		
		// The local "Donkey" is the named playback copy, get it.
		float yaw = transform.localEulerAngles.y + 90;
		// For example, a launcher at local yaw 30 turns the donkey to 120.
		Vector3 angles = localDonkey.transform.localEulerAngles;					
		angles.y = yaw;											
		localDonkey.transform.localEulerAngles = angles;	
		
		// Play animations and sounds
		GameSounds.instance.StartCoroutine( GameSounds.instance.DonkeyScream(transform.position) );
		
		launchVector = aimer.up * force;
		
		// This local shadows the field, so the field is never changed.
		float launchPercent = 1.0f;
		
		while( launchPercent > 0){
			// Add the launch force to the donkeys extra velocity
			donkeyToLaunch.controls.AddExternalVelocity( launchVector * launchPercent ); // Scaling vector back with launchPercent gets a parabola like effect
			
			// Wait for physics thread to increment launch velocity
			yield return new WaitForFixedUpdate();
			
			// Decrease the percentage
			launchPercent -= Time.fixedDeltaTime / launchDuration;
		}
		
	}
	
	public void Switch_Activated(){
		
		// Stops an earlier launch so two never add velocity at once.
		StopCoroutine("Launch");
		
		anim.Play();
		// Right Sound: "Switch Launch Cannon"
		if( (transform.position - theDonkey.transform.position ).magnitude < 5 )
			GameSounds.instance.LaunchCannon(transform.position);
		
		if(donkey){
			// Animate the launch over time
			StartCoroutine( "Launch", donkey );
			new MessageTrigger(trigger);
		}
	}
	
	public void _TimeReset(MessageTimeReset msg){	
		StopCoroutine("Launch");
	}
	
	public void Main(){}
}
