/*
 * Moves the donkey with a CharacterController. Each Update reads input and turns it into a ground
 * move or an air force. It caps that move and adds it into the persistent masterVelocity, applies
 * damping and gravity, and moves the controller. Ground contact is then re-read from the collision
 * flags. Movement runs only while PlaybackManager reports forward playback. A kick press is
 * latched in Update and handled in FixedUpdate, which starts the Kick coroutine on
 * DonkeyActionsOld and records "Kick" on the PlaybackRecorder. FixedUpdate also pushes rigidbodies
 * directly ahead.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(CharacterController))]

public class DonkeyControls2 : MonoBehaviour {
	
	public bool mouseControls;
	//speed of donkey while on ground, and in the air
	public float speed=6;
	public float speedAir=3;
	
	
	//Vertical movement
	public float jumpBurst=12;
	public float jumpMax=15;
	public float jumpDelay=1;
	public float jumpArc=2;
	public float gravity=20;
	public float fallGravityMultiply=1.1f;

	//turning
	public float mouseRotateGround=1;
	public float mouseRotateAir=1;
	public float rotateGround=3;
	public float rotateAir=6;
	
	//Damping
	public float dampen=.9f;
	
	
	public float spawnRandomRange=3;
	
	//Calculated limiter
	public float maxSpeedGround;
	public float maxSpeedAir;

	bool canJump=false,jumpComplete=false;
	bool justPressedKick=false;

	Vector3 moveDirection =Vector3.zero;
	Vector3 airMove =Vector3.zero;
	bool grounded=false;
	
	CharacterController controller; 
	float smoothedMouse;
	Vector3 rotation,rotationTarget;
	Vector3 airForce;
	
	Vector3 masterVelocity;
	
	DonkeyActionsOld actionsC;
	PlaybackRecorder recorder;
	
	public void Awake()
	{
		actionsC=GetComponent(typeof(DonkeyActionsOld)) as DonkeyActionsOld;
		recorder=GetComponent(typeof(PlaybackRecorder)) as PlaybackRecorder;
	}

	public void Start () 
	{
		transform.localPosition +=new Vector3(Random.Range(spawnRandomRange*-1,spawnRandomRange),0,Random.Range(spawnRandomRange*-1,spawnRandomRange));
		controller=GetComponent(typeof(CharacterController)) as CharacterController;

		canJump=true;
		if(mouseControls) Screen.showCursor =false;
	}
	public void Update()
	{	
		// The press is read before the playback check, so it is latched in any playback state.
		// FixedUpdate clears it.
		if (Input.GetButtonDown ("Fire1")) justPressedKick=true;
		if(PlaybackManager.use.playbackState!=EnumPlaybackStates.forward) return;
		
		DebugWatch.Begin("Controls");
		DebugWatch.Add("Y Velocity",masterVelocity.y);
		DebugWatch.Add("Move Direction",moveDirection);
		DebugWatch.Add("Grounded? ",grounded);
		DebugWatch.Add("Donkey Velocity",controller.velocity);
		DebugWatch.Add("Air Force", airForce.magnitude);
		
		if(grounded)
		{
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0,Input.GetAxis("Vertical"));
			moveDirection=transform.TransformDirection(moveDirection);
			
			moveDirection*=speed;
			airForce=Vector3.zero;
			
			//jump
			if (Input.GetButtonDown("Jump") && canJump )
			{
				// On the jump frame the ground move drops to a tenth. For example, full forward
				// input at speed 6 leaves 0.6.
				moveDirection *= .1f;
				masterVelocity.y=jumpBurst;
				canJump=false;
				grounded=false;
				// canJump stays false until JumpDelay has waited jumpDelay seconds.
				StartCoroutine(JumpDelay() );
			}
		}
		else
		{
			airForce = new Vector3(Input.GetAxis("Horizontal"), 0,Input.GetAxis("Vertical"));
			airForce=transform.TransformDirection(airForce);
			airForce*=speedAir;
			
			// The fall multiply runs once per frame, so it depends on frame rate: at 1.1, a y of
			// -10 becomes -11. Below it, holding jump adds jumpArc each frame until y reaches
			// jumpMax. After that, jumpComplete blocks further boosts until the donkey lands.
			if(masterVelocity.y<0) masterVelocity.y*= fallGravityMultiply;
			
			//jump
			if (Input.GetButton("Jump")&& !jumpComplete  &&canJump)
				if(masterVelocity.y<jumpMax)
					masterVelocity.y+=jumpArc;
				else jumpComplete=true;
		}

		//rotate with mouse
		if(mouseControls)
		{
			float mouseX=Input.GetAxisRaw("Mouse X");
			// A Lerp factor of 0.75 weights the new raw mouse reading at 75% and the previous
			// smoothed value at 25%.
			smoothedMouse=Mathf.Lerp(smoothedMouse,mouseX,.75f);	
			
			if(grounded)
				transform.Rotate(0, Mathf.Abs(smoothedMouse)*Mathf.Sign(smoothedMouse)*mouseRotateGround,0);
			else
				transform.Rotate(0, Mathf.Abs(smoothedMouse)*Mathf.Sign(smoothedMouse)*mouseRotateAir,0);
		}

		//add air force to movement
		moveDirection+= airForce;
		// The test always uses maxSpeedGround. In the air, a move over that limit is rescaled to
		// maxSpeedAir.
		if(moveDirection.magnitude>maxSpeedGround)
			if(grounded)
				moveDirection=moveDirection.normalized*maxSpeedGround;
			else
				moveDirection=moveDirection.normalized*maxSpeedAir;

		//combine force into masterVelocity
		masterVelocity+=moveDirection;
		// Clearing the move means each frame's input is added into masterVelocity once. On the
		// ground, damping then settles x and z where v = 0.9(v + m), which is 9 times the
		// per-frame move m.
		moveDirection=Vector3.zero;
		
		//effect of movement and falling
		if(grounded)
		{
			masterVelocity.x*=dampen;
			masterVelocity.z*=dampen;
		}
		
		// A small constant downward speed keeps the controller pressing into the ground, so
		// CollisionFlags.Below stays set while standing.
		if(grounded)
			masterVelocity.y= 0.01f*-1;
		else
			masterVelocity.y-=gravity*Time.deltaTime;
		
		//do it!
		CollisionFlags collision = controller.Move(masterVelocity*Time.deltaTime);
		
		transform.Rotate(rotation*Time.deltaTime);
		
		// Grounded is decided only after the move, so the next frame uses it.
		grounded = (collision & CollisionFlags.Below) !=0 ;
		
		if(grounded)jumpComplete=false;
		DebugWatch.End();
		
	}

	/// <summary>
	/// Started on a jump. Re-enables jumping after jumpDelay seconds.
	/// </summary>
	public IEnumerator JumpDelay () 
	{
		yield return new WaitForSeconds (jumpDelay);
		canJump=true;
		yield return null;	
	}
	
	public void FixedUpdate()
	{
		
		if (justPressedKick)
		{
			justPressedKick=false;
			// The coroutine is started on actionsC, so it runs on that component.
			actionsC.StartCoroutine( actionsC.Kick() );
			recorder.RecordAction("Kick");
		}
		
		RaycastHit hit = new RaycastHit();
		Ray ray = new Ray(transform.position,transform.forward*2); 
		
		// Ray normalizes its direction, so the cast checks 1 unit straight ahead. Any rigidbody
		// hit is pushed along the facing by actionsC.pushForce.
		if (Physics.Raycast (ray.origin,ray.direction, out hit,1))
		{
			if(hit.rigidbody)
				hit.rigidbody.AddForce(ray.direction*actionsC.pushForce);

		}
	}
}
