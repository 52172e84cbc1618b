using UnityEngine;

[System.Serializable]
public class DonkeyControls : MonoBehaviour {
	//	Controller Values
	public float speedGround = 6;
	public float speedAir = 3.75f;

	public float turnSpeedGround = 6;
	public float turnSpeedAir = 10;
	public float turnScaleRecover = 3;
	private float turnScale = 1;

	private float turnSpeedBoost = 1;

	public float jumpHeight = 10;
	public float jumpWindowTime = 0.25f;

	private float timeLastGrounded = 0;
	/// <summary>
	/// Starts at -Infinity so |timeJumpPressed - timeLastGrounded| is infinite and no jump fires
	/// before the first press.
	/// </summary>
	private float timeJumpPressed = -Mathf.Infinity;
	public float airControl = 10; //	Meters per second
	private float airControlRemaining = 0;
	private float maxSpeedThisJump = 0;
	public float terminalVelocity = 30;

	public LayerMask layersGround;

	//	Main States
	[HideInInspector] public float timeWentAirborne = 0;
	[HideInInspector] public float timeLastInput = 0;
	private float jumpApex = 0;

	private Vector3 input;
	private bool isInputApplied = false;

	[HideInInspector] public bool isGrounded = false;
	[HideInInspector] public bool isAirborne = false;
	[HideInInspector] public bool isJumping  = false;
	[HideInInspector] public bool isSkidding = false;
	[HideInInspector] public bool isLaunched = false;

	[HideInInspector] public bool justLanded = false;
	[HideInInspector] public bool justJumped = false;
	[HideInInspector] public bool justLaunched = false;

	private Vector3 speed;
	private Vector3 speedPlanar;

	private float startRamp = 0;

	// Analytical Values
	[HideInInspector] public Vector3 avgPlanarSpeed;
	[HideInInspector] public float avgPlanarMagnitude;
	[HideInInspector] public float avgPlanarMovement;
	[HideInInspector] public Vector3 avgPosition;

	/// <summary>
	/// Averages cover 60 steps; until the buffers fill, the zero entries pull the averages toward
	/// zero.
	/// </summary>
	private int logCount = 60;
	private Vector3[] logPosition;
	private Vector3[] logSpeed;
	private int logIndex = 0;

	[HideInInspector] public float normalizedSpeed = 0;

	Vector3 externalVelocity;
	Vector3 platformVelocity;

	bool justPressedKick = false;
	bool justPressedJump = false;

	Platform activePlatform;
	Vector3 lastPlatformPosition;
	Vector3 localPlatformContact;

	Vector3 lastCollisionNormal = Vector3.one; // Debug
	GameObject lastCollisionObject;

	//	Refs
	Transform transformC;
	CharacterController controller;
	Donkey donkey;
	PlaybackRecorder recorder;
	Camera gameCamera;

	public void Start(){
		transformC  = transform;
		controller  = GetComponent <CharacterController>();
		donkey 		= GetComponent <Donkey>();
		recorder 	= GetComponent <PlaybackRecorder>();

		Messenger.instance.Listen("time", this);
		Messenger.instance.Listen("gameplay", this);

		logSpeed = new Vector3[logCount];
		logPosition = new Vector3[logCount];

		gameCamera = Camera.main;
}

	public void Update () {
		// Presses are latched here because FixedUpdate may not run every frame and would miss
		// GetButtonDown; JumpTest and KickTest clear them.
		if(Input.GetButtonDown("Kick")) justPressedKick = true;
		if(Input.GetButtonDown("Jump")) justPressedJump = true;

		donkey.animations.DoLean();
	}

	public void FixedUpdate() {
		if(PlaybackManager.use.playbackState != EnumPlaybackStates.forward) return;

		// The just* flags last for one physics step and can be read until the next one starts.
		justJumped = false;
		justLanded = false;
		isSkidding = false;

		input = donkey.input.Calculate();
		// Threshold on the squared length, so input shorter than about 0.32 counts as none.
		isInputApplied = input.sqrMagnitude > 0.1f? true : false;
		if(isInputApplied) timeLastInput = Time.time;

		// -- Ground -- //
		bool wasGrounded = isGrounded;
		isGrounded = controller.isGrounded;

		//	Some platforms won't let me do a platform raycast and a capsule cast, therefore
		//	an extra ground check happens on the platform
		if( activePlatform && 
			Physics.CheckCapsule(
				transformC.position,
				transformC.position - Vector3.up * 0.2f,
				controller.radius * 0.5f, 
				layersGround)
				) isGrounded = true;

		if(!wasGrounded && isGrounded){
			isLaunched = false;
			justLanded = true;
		}


		// Order matters: platform motion and external velocity enter speed first, MoveGrounded
		// stamps timeLastGrounded and zeroes speed.y before JumpTest may overwrite speed.
		MoveKinematic();	// Looping platforms, etc

		if (isGrounded) MoveGrounded();
		else MoveAir();

		JumpTest();
		KickTest();

		// Gravity is added even when grounded; MoveGrounded zeroes speed.y next step, so the push
		// is one step's worth and keeps the controller touching the ground.
		speed += Physics.gravity * Time.deltaTime;

		// Apply terminal velocity
		if(speed.sqrMagnitude > terminalVelocity*terminalVelocity) speed = speed.normalized * terminalVelocity;

		speedPlanar = new Vector3(speed.x, 0, speed.z);
		CalculateAverages();
		// Turns Scale back up to 1
		turnScale = Mathf.Lerp(turnScale, 1, turnScaleRecover * Time.deltaTime);

		// Normalized Speed
		normalizedSpeed = Mathf.Lerp(normalizedSpeed, Mathf.InverseLerp(0,speedGround,speedPlanar.magnitude), 0.5f);

		CollisionFlags flags = controller.Move(speed * Time.deltaTime);

		DebugData();
	}

	/// <summary>
	/// Accumulates until the next MoveKinematic adds it to speed once and clears it.
	/// </summary>
	public void AddExternalVelocity(Vector3 velocity) { externalVelocity += velocity; }

	void MoveKinematic(){
		// If on a moving platform, move with it
		if(activePlatform){
			// lastPlatformPosition is set on first contact, so that step moves by zero.
			Vector3 platformMovement = activePlatform.transform.position - lastPlatformPosition;

			transformC.position += platformMovement;
			
			// Snap height to the platform's contact surface
			float platformSurfaceHeight = activePlatform.transform.TransformPoint(localPlatformContact).y;
			// Height follows the contact point in platform space, so tilting or rotating platforms
			// carry the donkey too.
			transformC.position = new Vector3(transformC.position.x, platformSurfaceHeight, transformC.position.z);

			lastPlatformPosition = activePlatform.transform.position;

			platformVelocity = platformMovement / Time.deltaTime;
		}
		else platformVelocity = Vector3.zero;

		// Launched
		if (justLaunched){
			justLaunched = false;
			isLaunched = true;
			isAirborne = true;
			isGrounded = false;
		}

		speed += externalVelocity;
		externalVelocity = Vector3.zero;
	}

	void MoveGrounded(){
		timeLastGrounded = Time.time;
		speed.y = 0;

		if (isInputApplied){
			turnSpeedBoost = 0;

			// Skid Test V2 (Abled by implementing Slerped Velocity)
			float moveDot = Vector3.Dot(controller.velocity, donkey.input.worldRaw);
			// Negative when raw input opposes current velocity. The boost rises from 1 at 0 toward
			// 20 at -5.
			if(moveDot < 0){
				isSkidding = true;
				turnSpeedBoost = Helpers.RemapRange(moveDot, 0, -5, 1, 20);
				donkey.animations.CrossFade("run-skid", Helpers.RemapRange(moveDot, -0.75f, -5, 0.2f, 0.05f));
				if(moveDot < -2) donkey.effects.SkidDust(); // Placed here to use automatic turning
			}


			// Ramp update doesn't handle fast changes well, 
			// but only wants to be incremented after start
			float inputVertical = Mathf.Abs(donkey.input.localRaw.z);
			// Forward or back input reaches the 0.8 end of the reduction in 4 steps (0.25, 0.5,
			// 0.75, 1.0); sideways input alone needs 80.
			if(inputVertical > 0) startRamp += 0.25f;
			else                  startRamp += 0.01f;

			// Stationary Boost
			turnSpeedBoost *= Helpers.RemapRange(avgPlanarMovement, 0.75f, 0.2f, 1, 0);

			// Stationary Full Slowing
			if(avgPlanarMovement < 1.25f){
				// Nearly stationary: turn relative to the current heading, scaled by sideways
				// input, instead of facing the input direction.
				Quaternion angularMove = Quaternion.AngleAxis(80 * donkey.input.local.x, Vector3.up);
				transformC.rotation = Quaternion.Slerp(
					transformC.rotation, 
					transformC.rotation * angularMove, 
					(turnScale * turnSpeedGround) * Time.deltaTime);
			}
			// Normal AngleAxis
			else{
				// input is non-zero here because isInputApplied requires it, which LookRotation
				// needs.
				Quaternion inputRotation = Quaternion.LookRotation(input);
				transformC.rotation = Quaternion.Slerp(
					transformC.rotation, 
					inputRotation, 
					(turnSpeedGround+turnSpeedBoost) * turnScale * Time.deltaTime);
			}

			donkey.animations.CrossFade("run", 0.2f);
			donkey.effects.MovementParticles(donkey.effects.TestTerrainType());
		}
		// No Input
		else {
			donkey.animations.CrossFade("idle", 0.2f);
			donkey.effects.MovementParticles(TerrainSurface.None);

			startRamp = 0;
		}

		speed = Vector3.Lerp(speed, speedGround * input, 13 * Time.deltaTime);

		// Reduces speed if donkey is just beginning to move
		float startReduce = Helpers.RemapRange(startRamp, 0.3f, 0.8f, 1, 0);

		// Reduces speed if donkey is stationary
		startReduce *= Helpers.RemapRange(avgPlanarMovement, 0.2f, 0.7f, 1, 0);

		DebugWatch.Add("Donkey", "Start Reduce", startReduce);

		// Reduces
		speed *= (1-startReduce);

		if(isAirborne){
			donkey.animations.BlendJumpLanding(jumpApex - transformC.position.y);
			jumpApex = transformC.position.y;
		}

		isAirborne = false;
		isJumping = false;	
	}

	void MoveAir(){
		if(!isAirborne){
			justJumped = true;

			// First airborne step: the speed cap starts from current planar speed (at least 3) and
			// the air-control budget refills.
			maxSpeedThisJump = GetMaxAirSpeed(1);
			airControlRemaining = airControl;

			timeWentAirborne = Time.time;
		} 
		
		donkey.effects.MovementParticles(TerrainSurface.None);

		// Air Control
		if(activePlatform && Time.time - timeWentAirborne > 0.05f){ 
			// Convert Speed to World Velocity
			// Platform detaches
			activePlatform = null;
			speed += platformVelocity;
		}

		bool isTurning = false;

		// Direction (Input) Determined
		if (isInputApplied){
			// Pulling back freezes air turning; turnScale recovers toward 1 in FixedUpdate.
			if(donkey.input.localRaw.z < 0) turnScale = 0;

			transformC.rotation = Quaternion.Slerp(
				transformC.rotation, 
				Quaternion.LookRotation(input), 
				(turnSpeedAir) * 	  turnScale * Time.deltaTime);

			float flailAngle = 5f;


			isTurning = Vector3.Angle(donkey.transformC.forward, input) > flailAngle;

			if(isTurning && !donkey.animations.IsPlaying ("jump-landing") &&
							!donkey.animations.IsPlaying ("jump-hardLanding"))
								donkey.animations.CrossFade("jump-flailingDescent", 0.1f);
		}

		// Did we have control in the previous frame
		if (isInputApplied && airControlRemaining > 0){
			// Interpolate forward control
			float forwardControl = Helpers.PercentInRange(donkey.input.local.z, 0, -1);
	
			// If moving left to right, flip back when trying to stop
			forwardControl -= Mathf.Abs(donkey.input.local.x);

			// Remap Air Control		
			forwardControl -= Helpers.PercentInRange(Vector3.Angle(gameCamera.transform.forward, transformC.forward), 90, 180);


			// Vector3.Lerp clamps forwardControl to 0..1: 0 gives camera-relative input, 1
			// donkey-relative.
			Vector3 interpolatedAirControl = Vector3.Lerp(donkey.input.worldRaw, donkey.input.donkeyRaw, forwardControl);
			Vector3 simpleAirControl = interpolatedAirControl * speedAir;

			// Scale control by how far input turns away from current movement
			simpleAirControl *= Helpers.RemapRange(Vector3.Angle(input, speedPlanar), 10, 120, 0.25f, 1);



			// Accumulate speed
			Vector3 potentialSpeed = speedPlanar + simpleAirControl;

			// Clamp to max speed
			if(potentialSpeed.sqrMagnitude > maxSpeedThisJump * maxSpeedThisJump)
				potentialSpeed = potentialSpeed.normalized * maxSpeedThisJump;

			// Lag Max Air Speed from Momentum. Reason : put it out of the way if it's > now
			maxSpeedThisJump = Mathf.Lerp(maxSpeedThisJump, GetMaxAirSpeed(1f), 1.0f * Time.deltaTime);

			// Apply control and use up air control remaining
			Vector3 controlToUse = potentialSpeed - speedPlanar;
			speed.x += controlToUse.x;
			speed.z += controlToUse.z;
			// Budget is total planar velocity change in m/s; once used up, control returns only at
			// the next takeoff.
			airControlRemaining -= controlToUse.magnitude;
		}

		// Animation Overrides
		if(speed.y > 2) donkey.animations.CrossFade("jump-ascent", 0.2f);
		else {
			// Set Jump Apex
			if(!donkey.animations.IsPlaying ("jump-descent")) jumpApex = transformC.position.y;

			// Only play if not flailing
			if(!isTurning) donkey.animations.BlendJumpDescent(jumpApex - transformC.position.y);
		}

		isAirborne = true;
	}

	float GetMaxAirSpeed(float boost){ 
		// Min 3 boost 1
		return Mathf.Max(3,speedPlanar.magnitude * boost); 
	}

	void JumpTest(){
		// Set the timer that extends jump window on press
		if(justPressedJump) { 
			justPressedJump = false;
			timeJumpPressed = Time.time;
		}

		// If the button was pressed N seconds ago and we're grounded
		if(!isJumping && Mathf.Abs(timeJumpPressed - timeLastGrounded) < jumpWindowTime){
			isJumping 	 = true;
			activePlatform = null;
			speed = Vector3.Lerp(input, donkey.input.worldRaw, 0.65f) * speedGround;
			speed.y = jumpHeight;
			speed += platformVelocity;

			donkey.animations.CrossFade("jump-takeoff", 0.1f);

			GameSounds.instance.DonkeyJump(transform.position);
		}
	}

	void KickTest(){
		// This is just here to make sure the input is caught
		// in the playback manager, so I don't have to drive this
		// with the Input manager
		if(justPressedKick) {
			justPressedKick = false;

			// Specific to running animations and fast movement
			if(isGrounded) {
				if(donkey.animations.IsPlaying("run")){
					// First half of the run cycle kicks right, second half left.
					if(donkey.animations.NormalizedTime("run") < 0.5f)
						donkey.animations.CrossFade("kick-runningRight", 0.05f);
					else donkey.animations.CrossFade("kick-runningLeft", 0.05f);
				}
				else donkey.animations.CrossFade("kick", 0.05f);
			}
			// Backup animation
			else donkey.animations.CrossFade("kick", 0.05f);

			// True Action
			donkey.actions.Kick();
			recorder.RecordAction("Kick");
		}

	}

	void CalculateAverages(){
		// Store Last Values
		logSpeed[logIndex] = speed;
		logPosition[logIndex] = transformC.position;

		// Index Counting
		logIndex++;
		if(logIndex >= logCount) logIndex = 0;

		// Planar Speed
		avgPlanarSpeed = Vector3.zero;

		for(int i = 0; i < logSpeed.Length; i++) {
			logSpeed[i].y = 0;
			avgPlanarSpeed += logSpeed[i];
		}
	
		avgPlanarSpeed /= logCount;
		avgPlanarMagnitude = avgPlanarSpeed.magnitude;

		// Planar Position
		avgPosition = Vector3.zero;
		foreach(Vector3 log in logPosition) avgPosition += log;

		avgPosition /= (float)logCount;

		Vector3 avgPlanar = avgPosition;
		avgPlanar.y = 0;

		Vector3 thisPlanar = transformC.position;
		thisPlanar.y = 0;

		// Distance from the averaged recent position, on the ground plane
		avgPlanarMovement = Vector3.Distance(thisPlanar, avgPlanar);
	}

	void DebugData(){
		DebugWatch.Begin("Donkey");
		DebugWatch.Add("Speed", speed.magnitude);
		DebugWatch.Add("Planar", speedPlanar.magnitude);
		DebugWatch.Add("Max S.Jump", maxSpeedThisJump);
		DebugWatch.Add("Air Control", airControlRemaining);
		DebugWatch.Add("Is Grounded", isGrounded);
		DebugWatch.Add("Is Jumping", isJumping);
		DebugWatch.Add("Is Airborne", isAirborne);
		DebugWatch.Add("Is Launched", isLaunched);
		DebugWatch.Add("Platform", !activePlatform?"None":activePlatform.transform.root.name);
		DebugWatch.Add("P.Velocity", platformVelocity);
		
		DebugWatch.Add("Planar S Avg", avgPlanarSpeed);
		DebugWatch.Add("Planar Avg", avgPlanarMagnitude);
		DebugWatch.Add("Position Avg", avgPosition);
		DebugWatch.Add("Planar Radius", avgPlanarMovement);

		DebugWatch.Add("C.Normal", Vector3.Angle(lastCollisionNormal, Vector3.up));

		DebugWatch.End();
	}

	public void OnControllerColliderHit(ControllerColliderHit hit){
		lastCollisionNormal = hit.normal;
		lastCollisionObject = hit.gameObject;

		// Upward hits such as ceilings never attach a platform.
		if(hit.moveDirection.y > 0.01f) return;
		// Only attach when moving mostly downward onto a surface within about 26 degrees of flat.
		if(hit.moveDirection.y < -0.9f && hit.normal.y > 0.9f){
			// A caveat of this check is that the donkey's starting platform also counts (somehow)
			// However, this works fine for now, since the donkey's starting point is actually
			// supposed to simulate a launch anyway
			Platform platform = hit.collider.GetComponent(typeof(Platform)) as Platform;
			// Touching the same platform again keeps the original contact point.
			if(platform && activePlatform != platform){
				// Set platform variables
				activePlatform = platform;

				// Position is used for movement
				lastPlatformPosition = activePlatform.transform.position;

				// Transform contact point l o c a l l y, for proper rotations
				localPlatformContact = platform.transform.InverseTransformPoint(transform.position); 
			}
		}
	}

	public void _Trigger(MessageTrigger msg){
		if (msg.trigger.triggerType == EnumTriggerTypes.Cannon)
			justLaunched = true;
	}

	public void _TimeReset(MessageTimeReset msg){
		activePlatform = null;
		speed = Vector3.zero;
		platformVelocity = Vector3.zero;
		externalVelocity = Vector3.zero;

		isJumping = false;
		isGrounded = false;
		isAirborne = false;
		isLaunched = false;

		justLanded = false;
		justJumped = false;

		timeJumpPressed = -Mathf.Infinity;
	}
}
