using UnityEngine;
using System.Collections;

/// <summary>
/// MovePosition and MoveRotation need a Rigidbody on this object.
/// </summary>
[RequireComponent(typeof(Rigidbody))]

[System.Serializable]
public class SwitchedDoor : MonoBehaviour {
	
	// Offer the option to use local or world space for the opening and closing door movement directions
	public bool useLocal = true;
	
	// positions
	Vector3 closedPosition;
	/// <summary>
	/// openPosition is an offset added to the closed position. openRotation, however, is absolute
	/// Euler angles.
	/// </summary>
	public Vector3 openPosition;//offset
	
	// rotations
	Vector3 closedRotation;
	public Vector3 openRotation;
	
	Quaternion startRotation;
	Quaternion endRotation;
	
	// Public variable for animation speed
	public float animationDuration = 2.0f;
	
	// show whether involved in an open action or not, can have multiple triggers to open one door
	private bool isOpen;
	
	// animation amount
	private float animPercent = 0;
	
	public void Start(){
		
		// The closed pose is captured once. With useLocal it is parent-relative, and LerpAnimation
		// converts it back through the parent.
		closedPosition = !useLocal ? transform.position : transform.localPosition;
		closedRotation = !useLocal ? transform.eulerAngles : transform.localEulerAngles;
		
		startRotation = Quaternion.Euler( closedRotation );
		endRotation = Quaternion.Euler( openRotation );
	}
	
	public IEnumerator Open(){
		
		GameSounds.instance.MetalMove(transform.position);
		
		while(animPercent < 1){
			//lerp door to open position
			LerpAnimation(animPercent);
			
			// add an amount per frame when animating
			animPercent += (Time.deltaTime / animationDuration);
			yield return new WaitForFixedUpdate();
		}
		
		// make sure it's stopped at the end point
		animPercent = 1;
		
		// ensure the door gets to the end point
		LerpAnimation(animPercent);
		
		GameSounds.instance.MetalStop(transform.position);
	}

	public IEnumerator Close(){
		
		// Starts from the current animPercent, so reversing mid-open moves back from where it
		// stopped.
		while(animPercent > 0){
			//lerp door to close position
			LerpAnimation(animPercent);
			
			// add an amount per frame when animating
			animPercent -= (Time.deltaTime / animationDuration);
			yield return new WaitForFixedUpdate();
		}
		
		// make sure it's stopped at the end point
		animPercent = 0;
		
		// ensure the door gets to the end point
		LerpAnimation(animPercent);
	}
	
	// Lerp from one position relative to start to end
	public void LerpAnimation(float t){
	
		Vector3 destination = new Vector3();
		Quaternion rotation = new Quaternion();
		
		// if parent exists transform local coordinates from parent space to world space
		if(useLocal && transform.parent != null) {
			destination = transform.parent.TransformPoint( Vector3.Lerp( closedPosition, closedPosition + openPosition, t) );
			// Parent rotation times local rotation gives the world rotation that MoveRotation
			// expects.
			rotation = transform.parent.rotation * Quaternion.Slerp( startRotation, endRotation, t );
		}else{
			destination = Vector3.Lerp( closedPosition, closedPosition + openPosition, t);
			rotation = Quaternion.Slerp( startRotation, endRotation, t );
		}
		
		rigidbody.MovePosition(destination);
		rigidbody.MoveRotation( rotation );
	}

	
	public void Switch_Activated(){
		
		// Stopping by name works because both coroutines are started by name.
		StopCoroutine("Open");
		StopCoroutine("Close");
		
		if(isOpen){
			// Begin the animation to closing the door
			StartCoroutine("Close");
		}else{
			// Begin the animation to opening the door
			StartCoroutine("Open");
		}
		// Flips on every activation, even mid-animation, so it tracks the target state rather than
		// the finished one.
		isOpen = !isOpen;
	}
 
	
	public void Main(){}
	
}
