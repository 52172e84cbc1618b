using UnityEngine;

[System.Serializable]
public class Breakable : MonoBehaviour {
	
	// Amount of damage taken before receiving a break signal
	public float health = 20f;

	// track damage
	float remainingHealth;
	
	bool dead = false;

	// get time reset message and such
	public void Start(){
		Messenger.instance.Listen("time", this);
		
		remainingHealth = health;
	}

	// Damaging something that can break
	// Receives a damage value to subtract it's total health
	public void Damage( float damage ){
		// For example, health 20 hit twice by 15 breaks on the second hit at -5. The dead flag
		// allows only one Kill per life.
		remainingHealth -= damage;
		
		if( remainingHealth <= 0 && !dead ){
			Kill();
		}
	}

	// When the breakable is told to die
	// sends out a Breakable_Break message
	
	public void Kill(){
		dead = true;
		
		// Send from here so there are two distinct events, break can also happen due to collision
		SendMessage("Breakable_Break", null, SendMessageOptions.DontRequireReceiver);
	}
	
	// Required Messenger script

	public void _TimeReset(MessageTimeReset msg){
		// A time reset restores full health and allows breaking again.
		remainingHealth = health;
		dead = false;
	}
	
	public void Main(){}
}
