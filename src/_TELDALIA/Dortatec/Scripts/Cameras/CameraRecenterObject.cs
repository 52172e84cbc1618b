/*
 * Computes the pose CameraMotionController eases toward. Recenter matches the donkey's rotation
 * and steps back the controller's distance along that facing. It then sets y to the donkey's y
 * plus the controller's height and looks at the donkey.
 */
using UnityEngine;

[System.Serializable]
public class CameraRecenterObject : MonoBehaviour
{
	[HideInInspector]
	public Transform transformC;

	private Donkey donkey;
	/*****************/
	/* UNITY METHODS */
	/*****************/
	public void Awake()
	{
		transformC = transform;
	}

	public void Start()
	{
		donkey = Donkey.use;
	}
	
	public void Recenter()
	{
		transformC.rotation = donkey.transformC.rotation;
		
		transformC.position = donkey.transformC.position - transformC.forward * CameraMotionController.use.distance;
		
		float heightY = donkey.transformC.position.y + CameraMotionController.use.height;
		transformC.position = new Vector3(transformC.position.x, heightY, transformC.position.z);
		
		transformC.LookAt(donkey.transformC);
	}
}
