using UnityEngine;
using System.Collections;

[System.Serializable]
public class BrokenObject : MonoBehaviour {
	
	public float freezeInTime = 5.0f;
	
	// Beginning of execution
	public IEnumerator Start(){
		// Waiting for seconds
		yield return new WaitForSeconds( freezeInTime );
		
		// Before Destruction, stop all rigidbody movement.
		Component[] rigidChildren = GetComponentsInChildren(typeof( Rigidbody ));
		// Removing the Rigidbodies freezes the pieces where they lie after freezeInTime seconds.
		// The object itself stays.
		foreach (Rigidbody rigid in rigidChildren) {Destroy(rigid); }
	}
	
	// To avoid warning, optional function
	public void Main () {}
}
