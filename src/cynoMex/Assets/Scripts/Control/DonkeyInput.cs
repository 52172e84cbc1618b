using UnityEngine;

[System.Serializable]
public class DonkeyInput : MonoBehaviour {

	public Vector3 local;
	public Vector3 localRaw;

	public Vector3 world;
	public Vector3 worldRaw;

	public Vector3 donkey;
	public Vector3 donkeyRaw;

	public float smoothSpeed = 5;

	Vector3 last = Vector3.zero;
	Transform cameraTransform;
	Transform donkeyTransform;

	public void Awake(){
		cameraTransform = Camera.main.transform;
		donkeyTransform = transform;
	}

	/// <summary>
	/// Call once per step: each call advances the smoothing stored in last, using Time.deltaTime.
	/// </summary>
	public Vector3 Calculate(){	
		//	Local Input Vector
		float v = Input.GetAxisRaw ("Vertical");
		float h = Input.GetAxisRaw ("Horizontal");
		Vector3 localRawTemp = new Vector3 (h, 0, v);
		localRaw = new Vector3 (h, 0, v);

		// Kind of a little dead zone code
		if(last.sqrMagnitude < 0.03f * 0.03f) last = Vector3.zero;

		// Slerp interpolated local input, will be the same magnitude
		// until input == 0, where it smoothly recovers from raw magnitude
		local = Vector3.Slerp(last, localRawTemp, smoothSpeed*Time.deltaTime);

		//	Bounds
		if(local.sqrMagnitude > 1) local.Normalize();

		last = local;
		
		//	World Input Vector
		Vector3 cForward = cameraTransform.forward;
		// Flattened so a tilted camera doesn't shorten forward input; Normalize brings it back to
		// length 1.
		cForward.y = 0;
		cForward.Normalize (); 

		Vector3 cRight = cameraTransform.right;
		cRight.y = 0;
		cRight.Normalize ();
		
		//	Convert Input to World Input
		world = local.x * cRight + local.z * cForward;
		// Raw vectors are neither smoothed nor clamped; a raw diagonal can be about 1.41 long.
		worldRaw = localRaw.x * cRight + localRaw.z * cForward;

		//	Bounds
		if(world.sqrMagnitude > 1) world.Normalize();
		// Same 0.03 dead zone as above, applied after the camera mapping.
		if(world.sqrMagnitude < 0.03f * 0.03f) world = Vector3.zero;

		// Donkey Planar input
		donkey = local.x * donkeyTransform.right + local.z * donkeyTransform.forward;
		donkeyRaw = localRaw.x * donkeyTransform.right + localRaw.z * donkeyTransform.forward;

		return world;
	}

	public void DebugDraw(){
		Debug.DrawRay (Donkey.use.transform.position, local, Color.white);
		Debug.DrawRay (Donkey.use.transform.position, world, Color.red);

		DebugWatch.Add("Donkey", "Input Local", local);
		DebugWatch.Add("Donkey", "Input World", world);
	}
}
