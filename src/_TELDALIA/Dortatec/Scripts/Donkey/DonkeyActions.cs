/*
 * Kick plays a swipe sound and raycasts 2 units forward from the offset position. A hit Kickable
 * body gets a MessageKick and, unless kinematic, a velocity change of kickForce along forward. A
 * hit Breakable takes kickForce damage. PB_Kick kicks only during forward playback.
 */
using UnityEngine;

[System.Serializable]
public class DonkeyActions : MonoBehaviour
{
	public Vector3 offset = Vector3.zero;
	
	public float kickForce = 10.0f;
	public float pushForce = 5.0f;
	
	public LayerMask layerMask;
	
	public void Kick()
	{
		GameSounds.instance.KickSwipe(transform.position);
		 
		RaycastHit hit = new RaycastHit();
		Ray ray = new Ray(transform.position + offset, transform.forward * 4.0f);
		if(Physics.Raycast(ray.origin, ray.direction, out hit, 2.0f, layerMask) && hit.rigidbody)
		{
			Kickable kickable = (Kickable)hit.rigidbody.GetComponent(typeof(Kickable));
			if(kickable)
			{
				if(!hit.rigidbody.isKinematic)
					hit.rigidbody.AddForce(ray.direction * kickForce, ForceMode.VelocityChange);
	
				new MessageKick(kickable);
			}
			
			Breakable breakable = (Breakable)hit.rigidbody.GetComponent(typeof(Breakable));
			if(breakable)
				breakable.Damage(kickForce);
		} 
	}
	
	public void PB_Kick()
	{
		if (PlaybackManager.use.playbackState != EnumPlaybackStates.forward) return;
		Kick ();
	}
}
