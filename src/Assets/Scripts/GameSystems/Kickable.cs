using UnityEngine;

[System.Serializable]
public class Kickable : MonoBehaviour
{
	
	public string kickType;
	
	//for top of the tips
	[HideInInspector]
	public Transform kickTransform;

	/// <summary>
	/// Cached so other code can read this transform without looking it up each time.
	/// </summary>
	public void Awake(){
		kickTransform = transform;
	}
}
