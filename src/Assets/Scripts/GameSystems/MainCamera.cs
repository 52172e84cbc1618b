/*
 * Awake stores this object's Camera in the static use field.
 */
using UnityEngine;

[System.Serializable]
public class MainCamera : MonoBehaviour
{
	public static Camera use;
	
	public void Awake(){
		use = camera;
	}
}
