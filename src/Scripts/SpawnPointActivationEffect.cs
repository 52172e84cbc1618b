/*
 * Moves the object along its local Y axis and spins it every frame, then destroys it after
 * deathTimer seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnPointActivationEffect : MonoBehaviour {

	public float movementSpeed;
	public float rotateSpeed;
	
	public float deathTimer;
	
	public IEnumerator Start(){
		yield return new WaitForSeconds(deathTimer);
		Destroy(gameObject);
	}
	
	public void Update(){
		// Both speeds apply per frame, not scaled by Time.deltaTime.
		transform.Translate(0, movementSpeed, 0);
		transform.Rotate(0, rotateSpeed, 0);
	}

	public void Main(){}

}
