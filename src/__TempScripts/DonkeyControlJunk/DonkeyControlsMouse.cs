/*
 * While Fire1 is held, steers a CharacterController toward mimicTransform. On the ground it adds
 * the offset to the target, times a seek factor, into velocity, and it slerps the facing toward
 * the target. Pressing jump on the ground sets vertical speed from jumpBurst.y. After that,
 * velocity is capped at maxSpeed, damped or pulled by gravity, and applied through
 * controller.Move. The seek factor is updated after the steering step, so each frame uses the
 * previous frame's value.
 */
using UnityEngine;
using System.Collections;

public class DonkeyControlsMouse : MonoBehaviour {
	

	//copy another moving thing
	public Transform mimicTransform;
	public bool mimicPosition=true;
	public float seekSpeedGround=1.2f;
	public float seekSpeedAir=1.2f;

	public float moveDamp=.8f;
	public float moveDampAir=.98f;
	public float maxSpeed;


	public Vector3 jumpBurst =Vector3.zero;
	public float jumpDelay =.7f;

	public float gravity=25;

	//copy rotation
	public bool mimicRotation=true;
	public float mimicRotationSpeed=1;
	public float turnSpeed=.4f;



	Transform transformC;

	CharacterController controller;

	bool grounded=false;
	bool canJump=false, jumpComplete=false;
	Vector3 myVel,myRot;
	float seek;

	public float spawnRandomRange=3;

	public void Awake()
	{
		transformC=transform;
	}

	public void Start () 
	{
		transform.localPosition +=new Vector3(Random.Range(spawnRandomRange*-1,spawnRandomRange),0,Random.Range(spawnRandomRange*-1,spawnRandomRange));
		controller=GetComponent(typeof(CharacterController)) as CharacterController;
		Screen.showCursor =false;
	}
	public void Update()
	{	

		// Without a target nothing moves, not even gravity.
		if(!mimicTransform) return;

		DebugWatch.Begin("Controls");
		DebugWatch.Add("Grounded? ",grounded);
		DebugWatch.Add("Rotation",myRot.y);
		DebugWatch.Add("Velocity",controller.velocity.magnitude);

		//copy mouses movement and rotation
		if(Input.GetButton("Fire1"))
		{
				
			if(mimicPosition)
			{
				Vector3 changeInPosition=mimicTransform.position-transformC.position;
				// For example, a target 4 units away with seek 1.2 adds 4.8 to velocity this
				// frame. On the first frame seek is still 0, so nothing is added.
				if(grounded) myVel+=changeInPosition*seek;
			}
			
			if(mimicRotation && grounded)
			{
				Quaternion from,to;
				from=transformC.rotation;
				// The offset includes height, so the target rotation can pitch as well as yaw.
				to=Quaternion.FromToRotation(Vector3.forward,mimicTransform.position-transformC.position);
				// The slerp fraction is turnSpeed times deltaTime. For example, 0.4 at 0.02 s
				// turns 0.8% of the way each frame.
				transform.rotation=Quaternion.Slerp(from,to,turnSpeed*Time.deltaTime);
				
			}
		}



		if (grounded)
		{
			//jump
			if (Input.GetButtonDown("Jump"))
			{
				// Only the y component of jumpBurst is used.
				myVel.y=jumpBurst.y;
				myVel.x=myVel.x;
				grounded=false;

			}
			seek=seekSpeedGround;
		}
		else 
			seek=seekSpeedAir;

		// The cap covers all three axes, so a fast climb also uses up horizontal speed.
		if(myVel.magnitude>maxSpeed)
			myVel=myVel.normalized*maxSpeed;
		
		//effect of movement and falling
		if(grounded)
		{
			myVel.x*=moveDamp;
			myVel.z*=moveDamp;
		}

		// A tiny downward speed on the ground keeps CollisionFlags.Below set. In the air, gravity
		// accumulates per second.
		if(grounded)
			myVel.y= 0.01f*-1;
		else
			myVel.y-=gravity*Time.deltaTime;

		//do it!
		CollisionFlags collision = controller.Move(myVel*Time.deltaTime);

		grounded = (collision & CollisionFlags.Below) !=0 ;
		
		DebugWatch.End();
		
	}
	
	public IEnumerator JumpDelay () 
	{
		yield return new WaitForSeconds (jumpDelay);
		canJump=true;
		yield return null;	
	}
	
}
