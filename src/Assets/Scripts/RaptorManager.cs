/*
 * Spawns a fixed number of raptors at random ground points that lie outside the camera's
 * horizontal view. It then calls their Update and FixedUpdate logic itself from its own Unity
 * callbacks. A static `instance` exposes the single manager, and a second manager disables itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RaptorManager : MonoBehaviour
{
	
	public RaptorController raptorPrefab;
	public int maxRaptors=3;
	
	private ArrayList raptors=new ArrayList();
	
	public Collider spawnAreaBox;
	
	private Bounds spawnableArea=new Bounds();
	
	public static RaptorManager instance;
	
	public void Awake () {
		// Only the first manager becomes `instance`; any later one logs an error and turns itself
		// off.
		if (instance) {
			Debug.LogError ("Raptor Manager already exists!");
			enabled=false;
			return;
		}
		instance=this;
	}
	
	public void Start () {
		Initialize();
	}
	
	public void Initialize () {
		
		spawnableArea=spawnAreaBox.bounds;
		
		spawnableArea.SetMinMax(spawnAreaBox.bounds.min,spawnAreaBox.bounds.max);
		
		// All raptors are spawned before any is initialized, so each raptor's Initialize runs once
		// every raptor exists.
		for (int i=0;i<maxRaptors;i++) { raptors.Add(SpawnRaptor()); }
		
		foreach (RaptorController rc in raptors) { rc.Initialize(); }
		
	}
	
	private RaptorController SpawnRaptor () {
		
		RaycastHit hitDown=new RaycastHit();
		
		Vector3 point=new Vector3();
		
		Ray down=new Ray();
		
		bool viableSpawnPoint=false;
		
		// Draws random points in the top plane of the spawn box and casts straight down. There is
		// no retry limit, so the method only returns once a hit lands on a "Ground"-tagged
		// collider.
		while (!viableSpawnPoint) {
			
			point = new Vector3(Random.Range(spawnableArea.min.x,spawnableArea.max.x),
								spawnableArea.max.y,
								Random.Range(spawnableArea.min.z,spawnableArea.max.z));
			
			down = new Ray(point,-Vector3.up);
			
			viableSpawnPoint = Physics.Raycast(down,out hitDown);
			
			if (viableSpawnPoint) {
				
				if (hitDown.collider.tag != "Ground") viableSpawnPoint=false;
		
				Vector3 screenPoint = Camera.main.WorldToViewportPoint(hitDown.point);
		
				//Point is onscreen
				if (screenPoint.x > 0 && screenPoint.x < 1 ) viableSpawnPoint=false;
				
			}
			
		}
		
		// A random horizontal direction within ±50 on x and z sets the raptor's initial facing.
		Vector3 raptorFacingTarget = new Vector3(Random.Range (-50,50),0,Random.Range (-50,50));
		
		Quaternion raptorRotation = Quaternion.LookRotation(raptorFacingTarget);
		
		// The raptor is placed one unit above the ground hit point.
		return (RaptorController) Instantiate(raptorPrefab,hitDown.point + Vector3.up,raptorRotation);
		
	}
	
	public void Update () {
		
		// Raptors get their per-frame updates from this loop, in list order.
		foreach (RaptorController rc in raptors) { rc.UpdateRaptor(); }
		
	}
	
	public void FixedUpdate () {
		
		foreach (RaptorController rc in raptors) { rc.FixedUpdateRaptor(); }
		
	}
	
}
