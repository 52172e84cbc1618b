using UnityEngine;

[System.Serializable]
public class BreakableFenceHandler : MonoBehaviour {

	public GameObject prefabBroken;
	public GameObject[] prefabParticles;


	
	public void Breakable_Break(){
		Break();
	}

	// Action: Decides which Break function to call depending on the current state in time
	
	public void PB_Break( ActionDataPoint actionData ){
		// Forward playback repeats the break, reverse undoes it, and any other state only warns.
		switch( PlaybackManager.use.playbackState ){
		case EnumPlaybackStates.forward :
			Break();
			break;
		case EnumPlaybackStates.reverse :
			UndoBreak();
			break;
		default :
			Debug.LogWarning( "Unknown playbackState", this );
			break;
		}
	}
		
	// PB Action
	
	private void Break(){

		// Disable colliders
		Component[] cols = GetComponentsInChildren(typeof( Collider ));
		// Deactivates each collider's whole game object, not just the collider.
		foreach (Collider col in cols) { col.gameObject.active = false; }
		
		// Disable renderers
		Component[] rends = GetComponentsInChildren(typeof( Renderer ));
		foreach (Renderer rend in rends) { rend.enabled = false; }
		
		// Spew pieces
		Vector3 position = transform.position;
		Quaternion rotation = transform.rotation;
		
		if(prefabBroken) {
			GameObject pieces = (GameObject)Instantiate( prefabBroken, position, rotation );
			
			// Make the broken rigidbodies fly away with some kind of force. Force could have been included in the prefab instead
			Component[] rigs = pieces.GetComponentsInChildren(typeof( Rigidbody ));
			// Every piece is pushed along the donkey's facing with force 1000.
			foreach (Rigidbody rig in rigs) { rig.AddForce(Donkey.use.transformC.forward * 1000f); }
		}
		
		// An empty prefabParticles array spawns nothing.
		foreach (GameObject particle in prefabParticles) { Instantiate( particle, position, rotation); }

		// Destroy 
		Destroy( gameObject );
		
	}
	
	// PB Action
	private void UndoBreak(){
		// Sets it, and any other enabled and disabled child, objects to enabled
		gameObject.SetActiveRecursively( true );
		
		// Re-enable renderers
		
		Component[] rends = GetComponentsInChildren(typeof( Renderer ));
		foreach (Renderer rend in rends) { rend.enabled = true; }
	}
	
	public void Main(){}
}
