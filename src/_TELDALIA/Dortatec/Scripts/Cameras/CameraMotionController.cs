/*
 * Moves the camera around Donkey.use each LateUpdate in one of three modes: free orbit while the
 * left mouse button is held, eased recentering toward the CameraRecenterObject pose, or chase.
 * Releasing the button, or pressing "Center Cam" while not airborne, starts recentering.
 * Recentering ends within 0.2 units of the pose and calls ResetCamera. In chase, height, yaw and
 * sideways framing each get a target speed from donkey input and state. An eased current speed
 * then sets how fast the camera moves toward its targets.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CameraMotionController : MonoBehaviour
{
	public float heightSpeed = 2.0f;
	public float rotateSpeed = 4.0f;
	public float frameSpeed = 3.0f;
	public float heightSpeedJumping = 0.8f;
	public float heightRateUp = 1.0f;
	public float heightRateDown = 1.0f;
	public float rotateRateUp = 2.0f;
	public float rotateRateDown = 2.0f;
	public float frameRateUp = 2.0f;
	public float frameRateDown = 2.0f;
	
	public CameraRecenterObject recenteringObject;
	public float recenterRate = 5.0f;
	/// <summary>
	/// Grows by 10 per second from recenterRate while recentering, so the ease speeds up; for
	/// example, recenterRate 5 reaches 10 after half a second.
	/// </summary>
	private float actualRecenterRate = 0.0f;
	private bool isFreeOrbitting = false;
	
	public float xSpeed = 800.0f;
	public float ySpeed = 200.0f;
	public float xMinLimit = -90.0f;
	public float xMaxLimit = 90.0f;
	/// <summary>
	/// Orbit pitch (x, clamped to xMinLimit..xMaxLimit) and yaw (y) in degrees. Mouse X scaled by
	/// xSpeed turns yaw, and Mouse Y scaled by ySpeed turns pitch.
	/// </summary>
	private float x = 0.0f;
	private float y = 0.0f;

	private bool isRecentering = false;
	
	
	/// <summary>
	/// Eased speeds: each moves toward its target at the up rate when below it and at the down rate
	/// otherwise.
	/// </summary>
	private float currentHeightSpeed = 0.0f;
	private float currentRotateSpeed = 0.0f;
	private float currentFrameSpeed = 0.0f;
	
	private float targetHeightSpeed = 0.0f;
	private float targetRotateSpeed = 0.0f;
	private float targetFrameSpeed = 0.0f;
	
	private float targetRotationAngle = 0.0f;
	private float targetHeight = 0.0f;
	
	public float distance = 6.0f;
	public float height = 3.0f;
	public float horizontalFramePadding = 0.25f;
	public float verticalFramePadding = 0.1f;
	
	/// <summary>
	/// Sideways framing range, sin(fieldOfView) × distance × (1 − 2 × padding); with a 60° field,
	/// distance 6 and padding 0.25 this is 0.866 × 6 × 0.5 ≈ 2.6 units.
	/// </summary>
	private float horizontalOffsetScale = 0.0f;
	private float verticalOffsetScale = 0.0f;
	/// <summary>
	/// framingOffset eases toward desiredOffset and shifts both the camera and its look-at point,
	/// so the donkey sits off-centre when steering sideways.
	/// </summary>
	private Vector3 framingOffset;
	
	private Vector3 desiredOffset;

	private Donkey donkey;
	
	/*****************/
	/* UNITY METHODS */
	/*****************/
	
	private Transform transformC;
	public static CameraMotionController use;
	
	public void Awake()
	{
	    use = this;
		transformC = transform;
		
		horizontalOffsetScale = Mathf.Sin(camera.fieldOfView * Mathf.Deg2Rad) *
								distance *
								(1 - 2 * horizontalFramePadding);
		
		verticalOffsetScale = Mathf.Sin(camera.fieldOfView * Mathf.Deg2Rad) *
							  distance *
							  (1 - 2 * verticalFramePadding);
	}

	public void Start()
	{
		donkey = Donkey.use;
	}
	
	/// <summary>
	/// Zeroes speeds, targets and offsets so chase mode eases up from rest, and recomputes the
	/// offset scales from the current distance and padding.
	/// </summary>
	private void ResetCamera()
	{
		framingOffset = Vector3.zero;
		desiredOffset = Vector3.zero;
		
		currentHeightSpeed = 0.0f;
		currentRotateSpeed = 0.0f;
		currentFrameSpeed = 0.0f;
		
		targetHeightSpeed = 0.0f;
		targetRotateSpeed = 0.0f;
		targetFrameSpeed = 0.0f;
		
		targetRotationAngle = 0.0f;
		targetHeight = 0.0f;
		
		horizontalOffsetScale = Mathf.Sin(camera.fieldOfView * Mathf.Deg2Rad) * distance * (1 - 2 * horizontalFramePadding);
		verticalOffsetScale = Mathf.Sin(camera.fieldOfView * Mathf.Deg2Rad) * distance * (1 - 2 * verticalFramePadding);
	}

	/// <summary>
	/// Snaps at once to the recenter pose; unlike the eased path, it leaves isRecentering
	/// unchanged.
	/// </summary>
	public void CenterView()
	{
		recenteringObject.Recenter();
		transformC.rotation = recenteringObject.transformC.rotation;
		transformC.position = recenteringObject.transformC.position;

		ResetCamera();
	}
	
	public void LateUpdate()
	{
		if(donkey == null) return;
		if(isRecentering)
		{
			recenteringObject.Recenter();
			
			transformC.rotation = Quaternion.Slerp(transformC.rotation, recenteringObject.transformC.rotation, actualRecenterRate * Time.deltaTime);
			transformC.position = Vector3.Lerp(transformC.position, recenteringObject.transformC.position, actualRecenterRate * Time.deltaTime);
			
			if(Vector3.Distance(transformC.position, recenteringObject.transformC.position) < 0.2f)
			{
				isRecentering = false;
				
				ResetCamera();
			}
				
			actualRecenterRate += 10.0f * Time.deltaTime;
		}
		else
		{
			if(Input.GetMouseButtonDown(0))
			{
				isFreeOrbitting = true;				
				// eulerAngles lie in 0..360, so 350 becomes -10 here, which keeps the clamp below
				// working on a signed pitch.
				x = transformC.eulerAngles.x;
				y = transformC.eulerAngles.y;
				if(x > xMaxLimit)
				{
					x -= 360;
				}
			}
			if(Input.GetMouseButtonUp(0))
			{
				isFreeOrbitting = false;
				isRecentering = true;
				actualRecenterRate = recenterRate;	
			}
			
			if(isFreeOrbitting)
			{
				y = y + Input.GetAxis("Mouse X") * xSpeed * 0.02f;
				x = x - Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
				x = Helpers.ClampAngle(x, xMinLimit, xMaxLimit);
				Quaternion rotation = Quaternion.Euler(x, y, 0);
				// Rotation eases toward the mouse target at factor 20 per second, and the position
				// is distance units behind the donkey along that eased rotation.
				Quaternion actualRotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 20);
				Vector3 position = actualRotation * new Vector3(0.0f, 0.0f, -distance) + donkey.transformC.position;

				transform.rotation = actualRotation;
				transform.position = position;
			}
			else
			{
 			if(Input.GetButtonDown("Center Cam") && !donkey.controls.isAirborne)
				{
					isRecentering = true;
					actualRecenterRate = recenterRate;
				}
				else
				{
					targetHeightSpeed = heightSpeed;
					// Yaw follow scales with forward input only, and frame speed with absolute
					// sideways input; for example, x = 0.5 gives 1.5 at frameSpeed 3.
					targetRotateSpeed = Mathf.Clamp01(donkey.input.local.z) * rotateSpeed;
					targetFrameSpeed = Mathf.Lerp(0, frameSpeed, Mathf.Abs(donkey.input.local.x));
				
					// In a fast jump, height follows more slowly, sideways framing stops at once
					// and yaw follows 10% faster.
					if(donkey.controls.isJumping && donkey.controls.avgPlanarMovement > 3)
					{
						targetHeightSpeed = heightSpeedJumping;
						targetFrameSpeed = 0;
						currentFrameSpeed = 0;
						targetRotateSpeed = rotateSpeed * 1.1f;
					}
					
					targetRotateSpeed += Helpers.RemapRange(donkey.controls.avgPlanarMovement, 0.15f, 2.5f, 3.0f, 0.0f);
					
					float heightRate;
					float rotateRate;
					float frameRate;
					
					if (currentHeightSpeed < targetHeightSpeed)
					{
						heightRate = heightRateUp;
					}
					else
					{
						heightRate = heightRateDown;
					}
					
					if (currentRotateSpeed < targetRotateSpeed)
					{
						rotateRate = rotateRateUp;
					}
					else
					{
						rotateRate = rotateRateDown;
					}
					
					if (currentFrameSpeed < targetFrameSpeed)
					{
						frameRate = frameRateUp;
					}
					else
					{
						frameRate = frameRateDown;
					}
				
					if(donkey.controls.isSkidding)
						rotateRate *= 5;
					
					// Example: current 0, target 2 and rate 1 at 60 fps give 2/60 ≈ 0.033 after
					// one frame.
					currentHeightSpeed = Mathf.Lerp(currentHeightSpeed, targetHeightSpeed, heightRate * Time.deltaTime);
					currentRotateSpeed = Mathf.Lerp(currentRotateSpeed, targetRotateSpeed, rotateRate * Time.deltaTime);
					currentFrameSpeed = Mathf.Lerp(currentFrameSpeed, targetFrameSpeed, frameRate * Time.deltaTime);
				
					// The yaw target follows the donkey's facing only while grounded; in the air
					// it keeps its last value.
					if(donkey.controls.isGrounded)
						targetRotationAngle = donkey.transformC.eulerAngles.y;
					
					if(donkey.controls.justJumped)
					{
						// Above speed √2.5 ≈ 1.58, a jump sets yaw halfway between the move
						// direction and the facing. Averaged planar speed is preferred when its
						// squared length exceeds 0.5.
						if(donkey.controller.velocity.sqrMagnitude > 2.5f)
						{
							Vector3 moveDirection = (donkey.controls.avgPlanarSpeed.sqrMagnitude > 0.5f) ? donkey.controls.avgPlanarSpeed : donkey.controller.velocity;
						    Quaternion lookRot = Quaternion.LookRotation(moveDirection);
							targetRotationAngle = Quaternion.Slerp(lookRot, donkey.transformC.rotation, 0.5f).eulerAngles.y;
							desiredOffset = Vector3.zero;
						}
					}

					if(donkey.controls.justLanded)
					{
						currentRotateSpeed = 0;
					}

					targetHeight = donkey.transformC.position.y + height;
				
					float rotAngle = transformC.eulerAngles.y;
					float hgt = transformC.position.y;
				
					hgt = Mathf.Lerp(hgt, targetHeight, currentHeightSpeed * Time.deltaTime);
					rotAngle = Mathf.LerpAngle(rotAngle, targetRotationAngle, currentRotateSpeed * Time.deltaTime);
				
					Quaternion finalRotation = Quaternion.Euler(0, rotAngle, 0);
				
					framingOffset = Vector3.Lerp(framingOffset, desiredOffset, currentFrameSpeed*Time.deltaTime);

					//apply position					
					transformC.position = donkey.transformC.position + framingOffset;
					// The eased yaw puts the camera distance units behind the donkey, then y is
					// replaced by the eased height.
					transformC.position -= finalRotation * Vector3.forward * distance;
				
					Vector3 pos = transformC.position;
					pos.y = hgt;
					transformC.position = pos;
				
					transformC.LookAt(donkey.transformC.position + framingOffset);
					
					if (PlaybackManager.use.playbackState != EnumPlaybackStates.forward) return;
						
					// Full raw sideways input shifts framing by the whole horizontalOffsetScale
					// along the camera's right; the value is held while airborne.
					if(donkey.controls.isGrounded)
						desiredOffset = transformC.right * donkey.input.localRaw.x * horizontalOffsetScale;

					DebugInfo ();

				}
			}
		}
	}

	public void DebugInfo() {
		DebugWatch.Begin("Camera");

		DebugWatch.Add("Height Speed C", currentHeightSpeed);
		DebugWatch.Add("Height Speed T", targetHeightSpeed);
		DebugWatch.Add("Rotate Speed C", currentRotateSpeed);
		DebugWatch.Add("Rotate Speed T", targetRotateSpeed);
		DebugWatch.Add("Frame Speed C", currentFrameSpeed);
		DebugWatch.Add("Frame Speed T", targetFrameSpeed);
		DebugWatch.Add("Target Angle", targetRotationAngle);

		DebugWatch.End();
	}
}
