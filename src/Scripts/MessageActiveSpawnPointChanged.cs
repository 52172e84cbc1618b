/*
 * Message holding the old and new spawn point, passing "gameplay" to the Message base constructor.
 */
using UnityEngine;

[System.Serializable]
public class MessageActiveSpawnPointChanged : Message
{
	public  SpawnPoint oldSpawnPoint;
	public  SpawnPoint newSpawnPoint;
	public MessageActiveSpawnPointChanged(SpawnPoint oldSpawnPoint, SpawnPoint newSpawnPoint) : base("gameplay")
	{
		this.oldSpawnPoint = oldSpawnPoint;
		this.newSpawnPoint = newSpawnPoint;
	}
}
