/*
 * When anything enters this trigger, moves the given spawn point to the new location's position
 * and rotation.
 */
using UnityEngine;

[System.Serializable]
public class SpawnPointChanger : MonoBehaviour
{
	
	public Transform spawnPoint;
	
	public Transform newSpawnLocation;
	
	public void OnTriggerEnter () {
		
		spawnPoint.position = newSpawnLocation.position;
		spawnPoint.rotation = newSpawnLocation.rotation;
		
	}
	
}
