/*
 * Moves the donkey with a CharacterController each frame, but only while playback runs forward.
 * Camera-relative input sets ground or air movement, a buffered jump press adds a burst, and
 * gravity builds the vertical speed. Pushes queued through AddVelocity override the move, and
 * platforms found during Move carry the donkey on the next frame. Animations, dust, jump sounds
 * and kick recording are driven from the same Update, and a time reset clears platform and speed
 * state.
 */
using UnityEngine;

[System.Serializable]
public class DonkeyControlsOld : MonoBehaviour
{
	public float groundSpeed = 6.0f;
	public float airSpeed = 2.0f;
	public float turnSpeed = 10.0f;
	public float jumpBurst = 5.0f;
	public float jumpAccel = 5.0f;
	public float gravity = 9.8f;
	public float jumpWindow = 0.25f;
	/// <summary>
	/// Starts far in the past so the jump-window test cannot pass before the first press: |-1000 -
	/// 0| is far above 0.25.
	/// </summary>
	private float lastJump = 1000 * -1; //minus one thousand is a yea-ar!!!
	private float lastGrounded = 0.0f;
	public float terminalVelocity = 30.0f;
	public float airMomentumDecay = 0.25f;
	public bool isGrounded= true;
	public bool isJumping = false;
	public float distanceToGround;	//used by the camera collider to make sure it doesn't put the camera through the floor
	private float jumpApex = 0.0f;	//used for blend landing, determines how hard donkey lands

	public Vector3 frameInput;
	public Vector3 lastFrameInput;
	private Vector3 frameMove;
	private Vector3 additionalVelocity;
	
	private float airSpeedScalar = 0.0f;
	private float xzSpeed = 0.0f;
	private float ySpeed = 0.0f;
	
	/// <summary>
	/// Horizontal velocity inherited from a platform or a push. It is added to the move on each
	/// frame with no platform and no push, until a controller collision zeroes it.
	/// </summary>
	private Vector3 kinematicVelocity;
	[HideInInspector]
	public float normalizedSpeed = 0.0f;

	private Transform activePlatform;
	private Vector3 lastPlatformPosition;
	
	private DonkeyAnimations anim;
	private CharacterController controller;
	private CameraMotionController cam;
	private DonkeyActions actions;
	private PlaybackRecorder recorder;
	private Transform transformC;
	private DonkeyEffects effects;
    
	public void Start()
	{		
		anim = (DonkeyAnimations)GetComponent(typeof(DonkeyAnimations));
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		cam = (CameraMotionController)Camera.main.GetComponent(typeof(CameraMotionController));
		actions = (DonkeyActions)GetComponent(typeof(DonkeyActions));
		recorder = (PlaybackRecorder)GetComponent(typeof(PlaybackRecorder));
		transformC = transform;
		effects = (DonkeyEffects)GetComponent(typeof(DonkeyEffects));
		Messenger.use.Listen("time", this);
	}

	public void Update(){
		if (PlaybackManager.use.playbackState != EnumPlaybackStates.forward)
		    return;
		
		Vector3 frameBasisForward = cam.transform.forward;
		frameBasisForward.y = 0;
		frameBasisForward.Normalize();
		frameInput = (Input.GetAxis("Horizontal") * cam.transform.right) + (Input.GetAxis("Vertical") * frameBasisForward);
		if (frameInput.sqrMagnitude > 1) frameInput.Normalize();
		isGrounded= controller.isGrounded;
		if(isGrounded)
		{
			lastGrounded = Time.time;
			isJumping = false;
			ySpeed = 0;

			if(!Mathf.Approximately(frameInput.sqrMagnitude, 0))
			{
				//running
				transformC.rotation = Quaternion.Slerp (transformC.rotation, Quaternion.LookRotation(frameInput), turnSpeed * Time.deltaTime);
				
				if(Vector3.Dot(lastFrameInput, frameInput) < 0)
				{
					anim.CrossFade("run-skid", 0.05f);
					effects.SkidDust();
				}
				
				anim.CrossFade("run", 0.2f);
			}
			else
			{
				//idling
				//has been running, but now has stopped
				if(!Mathf.Approximately(lastFrameInput.sqrMagnitude, frameInput.sqrMagnitude) &&
					lastFrameInput.sqrMagnitude > frameInput.sqrMagnitude)
				{
					anim.CrossFade("run-skid", 0.2f);
					effects.StopDust();
				}
				anim.CrossFade("idle", 0.2f);
			}
			
			airSpeedScalar = Vector3.Dot(frameInput, transformC.forward);
			frameMove = groundSpeed * frameInput;
			
			if(anim.IsPlaying("jump-descent") &&
				!anim.IsPlaying("jump-landing") &&
				!anim.IsPlaying("jump-hardLanding"))
			{
				// Landing strength is the height fallen since the recorded apex, for example 5 - 1
				// = 4; the apex then resets to the current height.
				anim.BlendJumpLanding(jumpApex - transformC.position.y);
				jumpApex = transformC.position.y;
			}
		}
		else
		{
			float moveDirDotFacingDir = Vector3.Dot(frameInput, transformC.forward);
			airSpeedScalar = Mathf.Lerp(airSpeedScalar, Mathf.Clamp01(moveDirDotFacingDir), airMomentumDecay * Time.deltaTime);
			
			// In the air, input moves at airSpeed and the eased scalar adds up to groundSpeed -
			// airSpeed along facing. With the defaults, a scalar of 1 and full forward input give
			// 2 + 4 = 6. The clamp below keeps the total at most groundSpeed.
			frameMove = airSpeed * frameInput;
			frameMove += transformC.forward * Mathf.Lerp(0.0f, (groundSpeed - airSpeed), airSpeedScalar);
			
			if(frameMove.sqrMagnitude > (groundSpeed * groundSpeed))
				frameMove = frameMove.normalized * groundSpeed;
			
			//airborne
			if(ySpeed > 0)	
			{
				anim.CrossFade("jump-ascent", 0.2f);
			}
			else
			{
				if(!anim.IsPlaying("jump-descent"))
					jumpApex = transformC.position.y;	//first frame falling
				anim.CrossFade("jump-descent", 0.5f);
			}
		}

				
		//user pressed jump
		//cache so that a jump pressed shortly before landing still counts
		if(Input.GetButtonDown("Jump"))
		{
			lastJump = Time.time;	//note: if user hits jump while airborne, this will make buffer window immediately true upon landing
			anim.CrossFade("jump-takeoff", 0.1f);
		}
		
		//user has timed it right for a jump
		if(!isJumping && Mathf.Abs(lastJump - lastGrounded) <  jumpWindow)
		{			
			// Jumps when the press time and the last grounded time are within jumpWindow in either
			// order. A press just before landing and a press just after leaving a ledge both
			// count; isJumping blocks a repeat until grounded again.
			frameMove.y += jumpBurst;
			isJumping = true;
			ySpeed = 0;
			GameSounds.instance.DonkeyJump(transform.position);
		}	
		
		// ySpeed holds last frame's vertical speed, so gravity accumulates across frames. Holding
		// Jump while still rising adds jumpAccel for a higher jump.
		frameMove.y += (ySpeed - gravity * Time.deltaTime);
		if(isJumping && Input.GetButton("Jump") && frameMove.y > 0)
		{
			frameMove.y += jumpAccel * Time.deltaTime;
		}

		// A queued push replaces the whole move and turns the donkey toward its horizontal
		// direction.
		Vector3 velocity = ApplyAdditionalVelocity();
		if(velocity.sqrMagnitude > 0)
		{
			frameMove = velocity;
			velocity.y = 0;
			transformC.rotation = Quaternion.LookRotation(velocity);
		}

		ySpeed = frameMove.y;
		xzSpeed = Mathf.Sqrt(frameMove.x * frameMove.x + frameMove.z * frameMove.z);
		
		// Eases halfway toward horizontal speed over groundSpeed each frame; at 3 units/s with the
		// default 6, the target is 0.5.
		normalizedSpeed = Mathf.Lerp(normalizedSpeed, Mathf.InverseLerp(0, groundSpeed, xzSpeed), 0.5f);
	
		if(activePlatform != null)
		{
			//add the velocity of the platform to us
			Vector3 platformDelta = activePlatform.position - lastPlatformPosition;
			transformC.position += platformDelta;
			
			// Keeps the platform's horizontal rate so the donkey holds that momentum after
			// stepping off; 0.1 units in a 0.02 s frame gives 5 units/s.
			kinematicVelocity = platformDelta / Time.deltaTime;
			kinematicVelocity.y = 0; //this is a platform, vertical means being launched
			
			ySpeed += platformDelta.y;	//So that if we get launched, we end while in the air
			xzSpeed = kinematicVelocity.magnitude;
		}
		else if(Mathf.Approximately(velocity.sqrMagnitude, 0))
			frameMove += kinematicVelocity;
		
		// Cleared before Move so that only a platform hit during this Move, reported through
		// OnControllerColliderHit, is tracked for the next frame's delta.
		activePlatform = null;

		if(frameMove.y < terminalVelocity * -1)
			frameMove.y = terminalVelocity * -1;
		controller.Move(frameMove * Time.deltaTime);
			
		if(activePlatform != null)
			lastPlatformPosition = activePlatform.position;

		//one kick that used to be repeatable on 'f'
		if(Input.GetButtonDown("Kick"))
		{
			if(isGrounded && anim.IsPlaying("run"))
				anim.CrossFade(anim.NormalizedTime("run") < 0.5f ? "kick-runningRight" : "kick-runningLeft", 0.05f);
			else
				anim.CrossFade("kick", 0.05f);

			actions.Kick();
			
			recorder.RecordAction("Kick");
		}
		
		RaycastHit hitInfo = new RaycastHit();
		if(Physics.Raycast(transformC.position, -Vector3.up, out hitInfo))
			distanceToGround = hitInfo.distance;

		lastFrameInput = frameInput;
	}

	/// <summary>
	/// Called during Move for each hit. Any hit clears inherited momentum and upward hits stop
	/// there. A mostly downward move onto a surface whose normal is nearly straight up marks that
	/// collider as the platform to ride.
	/// </summary>
	public void OnControllerColliderHit(ControllerColliderHit hit){
		
		if(Vector3.Angle(hit.normal, Vector3.up) > controller.slopeLimit){
		}
		
		kinematicVelocity = Vector3.zero;
		
		//Hitting our heads
		if(hit.moveDirection.y > 0.01f) return;
		
		//Falling
		if(hit.moveDirection.y < -0.9f)
			if(hit.normal.y > 0.9f)
				activePlatform = hit.collider.transform;
	}
	
	public void AddVelocity(Vector3 vel){ additionalVelocity += vel; }
	/// <summary>
	/// Hands over and clears the queued push. If it is faster than the inherited momentum, its
	/// horizontal part becomes the new kinematicVelocity.
	/// </summary>
	private Vector3 ApplyAdditionalVelocity(){
		Vector3 velocity = additionalVelocity;
		additionalVelocity = Vector3.zero;
		if(velocity.sqrMagnitude > kinematicVelocity.sqrMagnitude)
		{
			kinematicVelocity = velocity;
			kinematicVelocity.y = 0;
		}
		return velocity;
	}
	
	public void _TimeReset(MessageTimeReset msg){
		activePlatform = null;
		ySpeed = xzSpeed = 0;
	}
}
