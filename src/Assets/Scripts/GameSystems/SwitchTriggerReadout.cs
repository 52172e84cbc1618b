using UnityEngine;
using System.Collections;

[System.Serializable]
public class SwitchTriggerReadout : MonoBehaviour
{
	//A series of numbers that readout the number of donkeys on the paired trigger
	
	//the trigger this readout reports on; set in the inspector
	public SwitchTriggerStay trigger;
	
	//shows detected donkeys over donkeys needed
	public TextMesh text;
	
	//one light bulb per donkey needed, fanned around the readout
	public Transform lightBulbLocation, lightBulbPrefab;
	private Transform[] lightBulbs;
	public ParticleEmitter lightBulbParticleEmitter;
	

	public void Awake(){
		// Added only when absent, so there is never a second billboard.
		if(!GetComponent(typeof(CameraFacingBillboard))) gameObject.AddComponent(typeof(CameraFacingBillboard));
		text.text = string.Format("{0:#0}/{1:#0}", trigger.GetDetectedDonkeys(), trigger.donkeysToTrigger);
	}
	
	public IEnumerator Start () {
		// Waits one frame before reading the trigger, so the bulbs are built after the first
		// frame's Start calls.
		yield return null;
		
		lightBulbs = new Transform[trigger.donkeysToTrigger];
		for(int i = 0; i < trigger.donkeysToTrigger; i++){
			lightBulbs[i] = (Transform) Object.Instantiate(lightBulbPrefab);
			lightBulbs[i].parent = lightBulbLocation;
			lightBulbs[i].localScale = Vector3.one;
			lightBulbs[i].localPosition = Vector3.zero;
			lightBulbs[i].localRotation = Quaternion.identity;
			// Z tilt = 40 - 27.5*i + 13.33*(n - 4); for n = 4 the bulbs sit at 40, 12.5, -15 and
			// -42.5 degrees.
			lightBulbs[i].Rotate(40 * Vector3.forward + i * 55/2f * Vector3.back + 40f/3 * (trigger.donkeysToTrigger - 4) * Vector3.forward);
		}
		if(trigger.repeatable)
			lightBulbParticleEmitter.minEnergy = lightBulbParticleEmitter.maxEnergy =  trigger.repeatTime;	//sync the timing of the light to the repeat timing of the trigger
	}

	public void Update(){
		// A repeatable trigger that has fired shows the full count, whatever is detected now.
		if(trigger.repeatable && trigger.GetTriggeredStatus())
			text.text = string.Format("{0:#0}/{1:#0}", trigger.donkeysToTrigger, trigger.donkeysToTrigger);
		else
			text.text = string.Format("{0:#0}/{1:#0}", trigger.GetDetectedDonkeys(), trigger.donkeysToTrigger);
			
		// Repeatable triggers emit only while triggered and are cleared otherwise; non-repeatable
		// ones are cleared and re-emitted every frame.
		if(!trigger.repeatable || (trigger.repeatable && !trigger.GetTriggeredStatus()))
			lightBulbParticleEmitter.ClearParticles();
			
		if(!trigger.repeatable || (trigger.repeatable && trigger.GetTriggeredStatus()))
			for(int readoutCount = 0; readoutCount < trigger.GetDetectedDonkeys(); readoutCount ++)
				lightBulbParticleEmitter.Emit(lightBulbs[readoutCount].TransformPoint(Vector3.up * 2), Vector3.zero, lightBulbParticleEmitter.minSize, lightBulbParticleEmitter.minEnergy, Color.white);
	
	}
}
