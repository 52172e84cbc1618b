/*
 * Moves the donkey with a CharacterController. Input builds a ground move or an air force, which
 * is added into the persistent masterVelocity. Damping and gravity are applied, the controller
 * moves, and grounded is re-read from the collision flags. In mouse mode, the horizontal axis
 * strafes and the mouse X axis turns the body. Otherwise, the horizontal axis sets a turn rate
 * that is applied after the move. Holding jump while airborne boosts upward speed up to jumpMax.
 * JumpDelay re-enables jumping after jumpDelay seconds.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(CharacterController))]

public class z_OldDonkeyControls : MonoBehaviour {
	
	public bool mouseControls;
	//speed of donkey while on ground, and in the air
	public float speed=6;
	public float speedAir=3;
	
	
	//Vertical movement
	public float jumpBurst =12;
	public float jumpMax =15;
	public float jumpDelay =1;
	public float jumpArc =2;
	public float gravity=20;
	public float fallGravityMultiply=1.1f;


	//turning
	
	public float mouseSpeedAir=1;
	public float mouseRotateGround=1;
	public float mouseRotateAir=1;
	public float rotateGround=3;
	public float rotateAir=6;
	
	//Damping
	public float dampen=.9f;
	

	
	
	public float spawnRandomRange=3;
	
	//Calculated limiter
	public float maxSpeed;
	
	bool canJump=false,jumpComplete=false;

	Vector3 moveDirection =Vector3.zero;
	Vector3 airMove =Vector3.zero;
	bool grounded=false;
	
	CharacterController controller; 
	float smoothedMouse;
	Vector3 rotation,rotationTarget;
	Vector3 airForce;
	Vector3 masterVelocity;
	
	
	
	public void Start () 
	{
		transform.localPosition +=new Vector3(Random.Range(spawnRandomRange*-1,spawnRandomRange),0,Random.Range(spawnRandomRange*-1,spawnRandomRange));
		controller=GetComponent(typeof(CharacterController)) as CharacterController;

		canJump=true;
		if(mouseControls) Screen.showCursor =false;
	}
	public void Update()
	{	

		DebugWatch.Begin("Controls");
		DebugWatch.Add("Y Velocity",masterVelocity.y);
		DebugWatch.Add("Grounded? ",grounded);
		DebugWatch.Add("Donkey Velocity",controller.velocity);

		if(grounded)
		{
			// Only mouse mode strafes with the horizontal axis. Keyboard mode uses that axis for
			// turning below.
			if(mouseControls)
				moveDirection = new Vector3(Input.GetAxisRaw("Horizontal"), 0,Input.GetAxisRaw("Vertical"));
			else
				moveDirection = new Vector3(0, 0,Input.GetAxisRaw("Vertical"));
			moveDirection=transform.TransformDirection(moveDirection);
			
			moveDirection*=speed;
			
			// This rate is in degrees per second and is scaled by deltaTime when applied after the
			// move.
			if(!mouseControls)
				rotation=new Vector3(0,Input.GetAxis("Horizontal")*rotateGround,0);
			
			airForce=Vector3.zero;

			//jump
			if (Input.GetButtonDown("Jump") && canJump)
			{
				// The ground move is zeroed on the jump frame, so the jump starts with only the
				// horizontal speed already in masterVelocity.
				moveDirection=Vector3.zero;
				masterVelocity.y=jumpBurst;
				canJump=false;

			
				grounded=false;
				StartCoroutine(JumpDelay() );
			}
		}
		else
		{
			airForce = new Vector3(Input.GetAxisRaw("Horizontal"), 0,Input.GetAxisRaw("Vertical"));
			airForce=transform.TransformDirection(airForce);
			// Mouse mode scales the air force by mouseSpeedAir instead of speedAir.
			if(!mouseControls)
				airForce*=speedAir;
			else
				airForce*=mouseSpeedAir;
				
			
			
			//fall harder when going down
			if(masterVelocity.y<0)
				masterVelocity.y*= fallGravityMultiply;
				
			
			//jump
			if (Input.GetButton("Jump")&& !jumpComplete )
				if(masterVelocity.y<jumpMax)
				masterVelocity.y+=jumpArc;
				else jumpComplete=true;

			
			// Airborne turning uses rotateAir, which by default is twice rotateGround.
			if(!mouseControls)
				rotation=new Vector3(0,Input.GetAxis("Horizontal")*rotateAir,0);
				
		}

		//rotate with mouse
		if(mouseControls)
		{
			float mouseX=Input.GetAxisRaw("Mouse X");
			smoothedMouse=Mathf.Lerp(smoothedMouse,mouseX,.75f);	
			if(grounded)
				transform.Rotate(0, Mathf.Abs(smoothedMouse)*Mathf.Sign(smoothedMouse)*mouseRotateGround,0);			
			else
				transform.Rotate(0, Mathf.Abs(smoothedMouse)*Mathf.Sign(smoothedMouse)*mouseRotateAir,0);			
				
		}

		//add all the different moving forces
		moveDirection+= airForce;

		// masterVelocity persists across frames and is never cleared. Only damping and gravity
		// reduce it.
		masterVelocity+=moveDirection;



		//effect of movement and falling
		masterVelocity.x*=dampen;
		// Damping applies on every frame, airborne or not. With dampen 0.9 and a constant input m,
		// x and z settle at 9m.
		masterVelocity.z*=dampen;
		// Gravity is subtracted first and then overwritten with -0.1 while grounded. This holds
		// the controller against the floor.
		masterVelocity.y-=gravity*Time.deltaTime;
		
		if(grounded)
			masterVelocity.y= 0.1f*-1;
		

		//do it!
		CollisionFlags collision = controller.Move(masterVelocity*Time.deltaTime);
		
		// In mouse mode this field stays zero unless keyboard mode has set it earlier.
		transform.Rotate(rotation*Time.deltaTime);
		
		
		// Grounded comes from the move just made and steers the branch taken next frame.
		grounded = (collision & CollisionFlags.Below) !=0 ;
		
		if(grounded)jumpComplete=false;
		DebugWatch.End();
		
	}

	/// <summary>
	/// Re-enables jumping after jumpDelay seconds.
	/// </summary>
	public IEnumerator JumpDelay () 
	{
		yield return new WaitForSeconds (jumpDelay);
		canJump=true;
		yield return null;	
	}
}
