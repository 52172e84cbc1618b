/*
 * Walks a raptor forward with a CharacterController while it is on screen, and turns it into a
 * ragdoll of child rigidbodies when killed. Initialize must run first: it finds the donkey and the
 * camera, adds a RaptorPiece to each child rigidbody and makes the other child colliders triggers.
 * UpdateRaptor and FixedUpdateRaptor are not Unity messages, so they run only when called, and
 * both stop once alive is false.
 */
using UnityEngine;

//requires a Character Controller and a Root with an animation child
[System.Serializable]
public class RaptorController : MonoBehaviour
{
	//lobotomized the Raptor, this is now a very simple mover
	//if your Raptor has to think, it's not a Raptor
	
	public float speed = 6.5f;
	public float turnSpeed = 80f;
	public Animation animationRoot;
	[HideInInspector]
	public bool alive = true;
	[HideInInspector]
	public CharacterController characterController;
	[HideInInspector]
	public Transform transformC;
	public int physicsIterationsFree = 5, physicsIterationsHooked = 8;
	private bool oldVisible = false;

	private RaptorPiece[] pieces;
	[HideInInspector]
	public Collider[] colliders;

	private Camera cameraC;
	private GameObject donkey;

	public void Initialize(){
		donkey = GameObject.FindWithTag("Donkey");
		characterController = (CharacterController)GetComponent(typeof(CharacterController));
		transformC = transform;
		cameraC = Camera.main;

		Component[] components = GetComponentsInChildren(typeof(Rigidbody));
		pieces = new RaptorPiece[components.Length];
		int iPieces = 0;
		foreach(Rigidbody cr in components)
		{
			RaptorPiece rp = (RaptorPiece)cr.gameObject.AddComponent(typeof(RaptorPiece));
			pieces[iPieces++] = rp;
			rp.raptorController = this;
			rp.rigidbodyC = cr;
		}
		
		components = GetComponentsInChildren(typeof(Collider));
		// Sized one below the child collider count, which requires exactly one of them to be the
		// character controller skipped below.
		colliders = new Collider[components.Length - 1];
		iPieces = 0;
		foreach(Collider cl in components)
			if(cl != characterController) {
				colliders[iPieces++] = cl;
				cl.isTrigger = true;
			}

		SetRagdollEnabled(false);		
		alive = true;
	}
	
	public void UpdateRaptor()
	{	
		if (!alive) return;
		
		foreach(RaptorPiece rp in pieces)
			rp.oldPosition = transform.TransformPoint(Vector3.zero);
		
		Vector3 screenPoint = cameraC.WorldToViewportPoint(transformC.position);
		// Only the horizontal viewport coordinate is tested, so height does not affect whether the
		// raptor walks.
		bool onScreen = screenPoint.x > 0 && screenPoint.x < 1;
		if(!oldVisible){
			if (onScreen){
				//first time raptor appears on screen...
				onScreen = true;
				Vector3 directionToDonkey = Vector3.right;
				// Each time it comes back on screen, it turns to face along the line from the
				// donkey through itself, away from the donkey.
				directionToDonkey = transform.position - donkey.transform.position;
				
				transformC.rotation = Quaternion.LookRotation(directionToDonkey, Vector3.up);
			}
		}
		
		oldVisible = onScreen;
		
		if(onScreen){
			animationRoot.Play("walk");
			// SimpleMove applies gravity itself, so only the forward speed is passed.
			characterController.SimpleMove(transformC.forward * speed);
		}
	}
	
	public void OnHookEngaged(){
		// While hooked, the pieces get more solver iterations than when free: 8 versus 5 by
		// default.
		foreach(RaptorPiece rp in pieces)
			rp.rigidbodyC.solverIterationCount = physicsIterationsHooked;
	}
	
	public void OnHookReleased(){
		foreach(RaptorPiece rp in pieces)
			rp.rigidbodyC.solverIterationCount = physicsIterationsFree;
	}
	
	public void OnBecameVisible()
	{
	}
	
	public void OnBecameInvisible()
	{
	}
	
	public void FixedUpdateRaptor()
	{
		if (!alive) return;
		
		//keep the raptor on the z = 0 plane
		if(Mathf.Abs(transform.position.z) > 0.1f){
			// Keeps x and y and sets z to zero once drift passes 0.1.
			transformC.position = 0.0f * Vector3.forward + (transformC.position - Vector3.forward * transformC.position.z);
		}
	}
	
#region collisionenter
	public void OnControllerColliderHit(ControllerColliderHit colliderHit)
	{	
		if(colliderHit.gameObject.layer == 10)
		{
		}
	}
	
	public void OnCollisionEnter (Collision collision)
	{
		if(!enabled) return;

		if(collision.gameObject.layer == 10)
		{
		}
	}
	
	public void OnTriggerEnter(Collider other){
		if(other.tag == "TurnAround"){
			Vector3 directionToDonkey = -transformC.forward;
			
			transformC.rotation = Quaternion.LookRotation(directionToDonkey, Vector3.up);
		}
	}
	
#endregion

	public void GameKilled()
	{
		// Runs once. alive goes false, the ragdoll takes over and the CharacterController is
		// destroyed so it no longer collides.
		if (!alive) return;
		alive = false;
		//set to ragdoll to initiate deathspiral
		SetRagdollEnabled(true);
		
		//need to delete the CC to stop collisions...
		Destroy(GetComponent(typeof(CharacterController)));
	}
	
	public void SetRagdollEnabled(bool enable)
	{
		// Enabling makes the pieces dynamic and the colliders solid. Disabling makes the pieces
		// kinematic but leaves the colliders as triggers.
		animationRoot.Stop();
		
		foreach(RaptorPiece rp in pieces)
			if(enable){
				rp.rigidbody.detectCollisions = true;
				rp.rigidbody.isKinematic = false;
				
				foreach(Collider cl in colliders)
					cl.isTrigger = false;
			}
			else{
				rp.rigidbody.detectCollisions = false;
				rp.rigidbody.isKinematic = true;
			}
	}

	
}
