/*
 * Empty marker component: a hit collider carrying it counts as water terrain.
 */
using UnityEngine;

[System.Serializable]
public class WaterSurface : MonoBehaviour {
	
	public WaterSurface(){}

	public void Start(){}
	
	public void Main(){}

}
