/*
 * Moves a spawned pickup along a ballistic arc under gravity until it comes down onto terrain.
 */
using UnityEngine;

[System.Serializable]
public class SpawnedCollectable : MonoBehaviour
{
	public Vector3 velocity;
	
	private LayerMask layerMask;
	
	public void Awake () {
		// Builds a bitmask with only the "Terrain" layer set, so the landing raycast ignores other
		// layers.
		layerMask = 1 << LayerMask.NameToLayer("Terrain");
	}
	
	public void FixedUpdate () {
		
		transform.position = transform.position + velocity*Time.deltaTime;
		
		velocity = velocity+Physics.gravity*Time.deltaTime;
		
		if (velocity.y<0 && Physics.Raycast(transform.position,-Vector3.up,1,layerMask)) {
			// Only this component is removed, so the pickup stays where it landed and its visuals
			// get a shadow.
			Destroy(this);
			CollectableVisuals cv = (CollectableVisuals) GetComponentInChildren(typeof(CollectableVisuals));
			cv.SpawnShadow();
		}
		
	}
	
}
