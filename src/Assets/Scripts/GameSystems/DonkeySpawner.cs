/*
 * Creates the single donkey at the initial spawn point and, on every time reset, moves it back to
 * whichever spawn point is active. SetActiveSpawner switches the active point, telling the old
 * point and then the new one. Each distinct point reset to is counted toward an achievement.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DonkeySpawner : MonoBehaviour
{
    public Transform donkeyPrefab;
	public SpawnPoint initialSpawnPoint;
	public Vector3 spawnOffset = new Vector3(0.0f, 1.0f, 0.0f);
	private SpawnPoint activeSpawner;
	private Transform theDonkey;
	  
	//instance ids of every spawn point the donkey has been reset to
	private ArrayList uniqueSpawnPointsUsed = new ArrayList();

	/// <summary>
	/// initialSpawnPoint must be set in the inspector. spawnOffset is applied in the spawn point's
	/// local space, so the default (0,1,0) places the donkey one unit along the point's own up
	/// axis.
	/// </summary>
	public void Awake(){
		activeSpawner = initialSpawnPoint;
		activeSpawner.OnActive();
		theDonkey = (Transform)Object.Instantiate(donkeyPrefab, activeSpawner.transform.TransformPoint(spawnOffset), activeSpawner.transform.rotation);
	}
	
	public void Start(){
		Messenger.instance.Listen("time", this);
	}

	public void _TimeReset(MessageTimeReset msg){
		//remember each spawn point used; enough of them unlocks an achievement
		if(!uniqueSpawnPointsUsed.Contains(activeSpawner.GetInstanceID())){
			uniqueSpawnPointsUsed.Add(activeSpawner.GetInstanceID());
			if(uniqueSpawnPointsUsed.Count >= 10) 
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(202));
		}
		
		theDonkey.position = activeSpawner.transform.TransformPoint(spawnOffset);
		theDonkey.rotation = activeSpawner.transform.rotation;
		CameraMotionController.use.CenterView();
	}

	public void SetActiveSpawner(SpawnPoint spawnPoint){
		if(spawnPoint == activeSpawner) 
			return;
		
		SpawnPoint oldSpawner = activeSpawner;
		activeSpawner = spawnPoint;
		oldSpawner.OnInactive();
		activeSpawner.OnActive();
		
		// The message object is only constructed and never stored, so whatever it does happens in
		// its constructor.
		new MessageActiveSpawnPointChanged(oldSpawner, activeSpawner);
	}
	
}
