/*
 * Moves the donkey with a CharacterController using a moveDirection that carries vertical speed
 * across frames. On the ground, the vertical axis drives forward motion and the horizontal axis
 * sets a turn. In the air, both axes add a small force each frame. Holding jump raises the rise
 * speed until jumpMax. The combined vector is capped at maxSpeed, gravity is applied, and the
 * controller moves. Grounded is then re-read from the collision flags. JumpDelay re-enables
 * jumping after jumpDelay seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]

public class DonkeyControlsOld2 : MonoBehaviour {
	//speed of donkey while on ground, and in the air
	public float speed=6;
	public float speedAir=3;

	//rotation
	public float turnSpeed=2;

	//Movement Feel
	public float damp=.8f;
	public float gravity=20;
	public float jumpBurst =12;
	public float jumpMax =15;
	public float jumpDelay =1;
	public float jumpArc =2;

	public float rotateGround=3;
	public float rotateAir=6;

	//Calculated limiter
	public float maxSpeed=8;
	
	
	public float spawnRandomRange=3;

	bool canJump=false,jumpComplete=false;

	Vector3 moveDirection =Vector3.zero;
	Vector3 airForce =Vector3.zero;
	bool grounded=false;
	
	CharacterController controller;
	float smoothedMouse;
	Vector3 rotation,rotationTarget;

	public void Start () 
	{
		transform.localPosition +=new Vector3(Random.Range(spawnRandomRange*-1,spawnRandomRange),0,Random.Range(spawnRandomRange*-1,spawnRandomRange));
		controller=GetComponent(typeof(CharacterController)) as CharacterController;

		canJump=true;
		Screen.showCursor =false;
	}
	public void Update()
	{	

		DebugWatch.Begin("Mouse");
	    DebugWatch.Add("Air Force", airForce);
	    DebugWatch.Add("Move Direction Y", moveDirection.y );
	    DebugWatch.Add("Grounded?", grounded);
		DebugWatch.Add("Can Jump?", canJump);
		DebugWatch.Add("Jump Complete?", jumpComplete);

		if(grounded)
		{
			moveDirection = new Vector3(0, 0,Input.GetAxis("Vertical"));
			moveDirection=transform.TransformDirection(moveDirection);
			moveDirection*=speed;
			
			// The turn is converted to this frame's degrees here, so Rotate below applies it
			// without scaling.
			rotation=new Vector3(0,Input.GetAxisRaw("Horizontal")*turnSpeed,0);
			rotation*=Time.deltaTime;
			
			airForce=Vector3.zero;

			//jump
			if (Input.GetButtonDown("Jump") && canJump )
			{
				// Grounded frames rebuild moveDirection with y at 0, so the jump overwrites y
				// directly.
				moveDirection.y=jumpBurst;
				canJump=false;
				jumpComplete=false;
				StartCoroutine(JumpDelay() );
			}
		}
		else
		{
			airForce = new Vector3(Input.GetAxis("Horizontal"), 0,Input.GetAxis("Vertical"));
			airForce=transform.TransformDirection(airForce);
			airForce*=speedAir;
			// The air force is added every airborne frame and accumulates in moveDirection, since
			// nothing clears it in the air.
			airForce*=Time.deltaTime;			
			
			//jump
			if (Input.GetButton("Jump")&& !jumpComplete )
				if(moveDirection.y<jumpMax)
				moveDirection.y+=jumpArc*Time.deltaTime;
				else jumpComplete=true;

			//fall harder when going down
			if(moveDirection.y<0 && moveDirection.y>(10*-1) )
				moveDirection.y-=10*Time.deltaTime;
				
		}

		//add all the different moving forces
		moveDirection+=airForce;
		
		//calculated speed limit
		if(moveDirection.magnitude>maxSpeed)
			moveDirection=moveDirection.normalized*maxSpeed;

		//effect of gravity
		moveDirection.y-=gravity*Time.deltaTime;

		//do it!
		CollisionFlags collision = controller.Move(moveDirection*Time.deltaTime);

		transform.Rotate(rotation);
		
		grounded = (collision & CollisionFlags.Below) !=0 ;
		
		if(grounded) moveDirection.y=.001f*-1;

		DebugWatch.End();
		
	}

	public IEnumerator JumpDelay () 
    {
    	yield return new WaitForSeconds (jumpDelay);
    	canJump=true;
    	yield return null;	
    }

}
