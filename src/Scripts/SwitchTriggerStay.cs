using UnityEngine;
using System.Collections;

// Like a button, when a donkey activates it, everything in the targetObjects list receives a "Switch_Activated" message

[System.Serializable]
public class SwitchTriggerStay : MonoBehaviour {
	
	public bool repeatable = false;
	public float repeatTime = 1.0f;
	float lastTriggered;
	
	public int donkeysLastFrame = 0;
	
	public bool debug = false;
	
	public int donkeysToTrigger = 1;
	
	// List of target objects who should receive a "Switch_Activated" message
	public GameObject[] targetObjects;
	
	public EnumTriggerTypes triggerType = EnumTriggerTypes.Unset;
	
	bool triggered = false;
	int detectedDonkeys = 0;
	
	[HideInInspector]
	public int originalID = 0;
	
	public void Awake() {
		// A nonzero value is kept, so only an unset ID is replaced by this instance's own.
		if(originalID == 0) originalID = GetInstanceID();
	}
	
	public void Start() {
		if(triggerType == EnumTriggerTypes.Unset) Debug.LogWarning("Empty trigger type", this);
	}
	// Needed to get successive donkeys
	
	public void Update(){
		if(debug) Debug.Log("Donkeys detected = "+ detectedDonkeys);
		
		// The enter sound plays in the frame the count rose, and only for non-repeatable switches.
		if(donkeysLastFrame < detectedDonkeys && !repeatable) {
			GameSounds.instance.SwitchEnter(detectedDonkeys, transform.position);
		}
		
		donkeysLastFrame = detectedDonkeys;
	}
	
	public void FixedUpdate(){
		// The count is rebuilt every physics step. It is zeroed here, and OnTriggerStay adds one
		// per qualifying collider.
		detectedDonkeys = 0;
		// The yield defers the reset to the next frame, after this step's OnTriggerStay calls have
		// run.
		StartCoroutine( Repeatable() );
	}
	
	public IEnumerator Repeatable(){
		yield return null;
		// For example, with repeatTime 1, a switch fired at time 3 can fire again once a check
		// runs after time 4.
		if(repeatable && Time.time - lastTriggered > repeatTime) triggered = false;
	}
	
	public bool GetTriggeredStatus(){return triggered;}
	
	public int GetDetectedDonkeys(){return detectedDonkeys;}
	
	// While the donkey is in the trigger zone
	public void OnTriggerStay( Collider col ){

		// exit if already triggered
		if(triggered ) { return; }
		
		
		// if the trigger is entered by an element with a donkey tag
		// ignore projector triggers

		if(col.transform.root.tag.Contains("Donkey") && col.transform.tag != "ProjectorTrigger") {
			detectedDonkeys ++;
			// if we have enough donkeys in the trigger zone, activate targets
			if (detectedDonkeys >= donkeysToTrigger) {ActivateTargets();}
		}
	}
	
	public void OnTriggerEnter() {
		if(repeatable) GameSounds.instance.SwitchRepeatable(transform.position);
	}
	
	public void OnTriggerExit() {
		GameSounds.instance.SwitchExit(transform.position);
	}
	
	// Activate targets
	public void ActivateTargets(){
		
		// One trigger per door, otherwise while open a lot of donkeys could hit the same button.
		
		triggered = true;
		// lastTriggered is the reference point for repeatTime.
		lastTriggered = Time.time;
		
		// repeatable doesn't need the disabling code below.
		
		if(!repeatable) {
			// Non-repeatable switches are never reset by Repeatable, so they fire once. Disabling
			// also stops Update and FixedUpdate.
			enabled = false;
			GameSounds.instance.SwitchEnter(detectedDonkeys, transform.position);
		}
		
		foreach (var target in targetObjects) {
			target.SendMessage("Switch_Activated");
		}
		//not needed for existing switches
		if(triggerType != EnumTriggerTypes.Cannon) new MessageTrigger(this);
	}
	
	public void Main(){}
}
