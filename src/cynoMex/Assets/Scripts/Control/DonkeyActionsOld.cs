/*
 * Casts a short ray from the head offset along the facing direction when kicking. It pushes
 * non-kinematic Kickable bodies, sends a MessageKick, and damages Breakable ones. The kick flag
 * stays true for one frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DonkeyActionsOld : MonoBehaviour {
	public Vector3 offset = Vector3.zero;

	public float kickForce = 10;
	public float pushForce = 5;

	[HideInInspector] public bool kick = false;

	public LayerMask layerMask;

	public IEnumerator Kick(){
		kick = true;

		// Step 1 :	Kick(s)
		RaycastHit hit = new RaycastHit();
		Ray ray = new Ray(
			transform.position + offset, 			//	From Head
			transform.forward * 4);					//	Forward

		// Ray normalizes its direction, so the cast reaches 2 units, and kickForce 10 sets a speed
		// of 10.
		if(Physics.Raycast(
			ray.origin, 
			ray.direction, out hit, 2, 
			layerMask)){ //if something was hit

			// Kick active gameobjects that you touch
			if(hit.rigidbody){
				if(hit.rigidbody.GetComponent(typeof(Kickable))){
					if(!hit.rigidbody.isKinematic)
						hit.rigidbody.velocity = ray.direction * kickForce;

					new MessageKick((Kickable)hit.rigidbody.GetComponent(typeof(Kickable)));
				}

				// Breakable is looked up separately, so bodies without Kickable still take damage.
				Breakable breakable = (Breakable)hit.rigidbody.GetComponent(typeof(Breakable));

				if(breakable) breakable.Damage(kickForce);
			}
		}

		yield return null; // Needed to catch animation metrics

		kick = false;
	}

	public void PB_Kick(){
		// Any other playback state returns without kicking.
		if(PlaybackManager.use.playbackState != EnumPlaybackStates.forward) return;

		StartCoroutine(Kick());
	}
}
