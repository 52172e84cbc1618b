using UnityEngine;

// Allows players to hit the trigger with powerups.

[System.Serializable]
public class SwitchTriggerEnter : MonoBehaviour {
	
	public int donkeysToTrigger = 1;
	
	// List of target objects who should receive a "Switch_Activated" message
	public GameObject[] targetObjects;
	
	public bool oneShot;
	
	bool triggered = false;
	 int detectedDonkeys = 0;
	
	public void OnTriggerExit(Collider col){
		// Uses the same filter as OnTriggerEnter: the root tag contains Donkey and
		// ProjectorTrigger colliders are skipped.
		if(col.transform.root.gameObject.tag.Contains("Donkey") && col.transform.tag != "ProjectorTrigger") detectedDonkeys --;
	}
	
	public void OnTriggerEnter(Collider col){
		// exit if already triggered
		if (triggered) {return;}
		
		// if the trigger is entered by an element with a donkey tag
		if(col.transform.root.gameObject.tag.Contains("Donkey") && col.transform.tag != "ProjectorTrigger") {
			detectedDonkeys ++;
			// if we have enough donkeys in the trigger zone, activate targets
			if (detectedDonkeys >= donkeysToTrigger) {ActivateTargets();}
		}
	}
	
	// Activate targets
	public void ActivateTargets(){
		// Only the triggered flag makes later entries return early. Without oneShot, every entry
		// at or above the count fires again.
		if (oneShot) {triggered = true; enabled = false;}
		foreach (var target in targetObjects) {
			// Each target needs a Switch_Activated receiver, because SendMessage requires one by
			// default.
			target.SendMessage("Switch_Activated");
		}
	}
	
	public void Main(){}
}
