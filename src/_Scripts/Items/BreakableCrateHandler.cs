/*
 * On a Breakable_Break message, spawns the broken prefab at the same pose, asks the
 * CollectableSpawner for collectables, then destroys the crate.
 */
using UnityEngine;

[System.Serializable]
public class BreakableCrateHandler : MonoBehaviour {
	
	public GameObject brokenPrefab;
	
	public void Breakable_Break(){
		Instantiate( brokenPrefab, transform.position, transform.rotation );
		
		(GetComponent(typeof(CollectableSpawner)) as CollectableSpawner).SpawnCollectables();
		Destroy(gameObject);
	}
	
	// Required for a component
	public void Main () {}
}
