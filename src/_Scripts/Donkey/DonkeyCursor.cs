/*
 * Each frame, places this object where the mouse ray meets the horizontal plane at the donkey's
 * height. If that point is more than maxDist from the donkey, it is pulled back onto that distance
 * along the same direction. The static mouse field exposes this transform.
 */
using UnityEngine;

public class DonkeyCursor : MonoBehaviour {
	public float maxDist=5;
	public static Transform mouse;
	Transform donkey;
	public void Awake()
	{
		mouse=transform;
	}
	
	public void Start () 
	{
		donkey=	GameObject.FindWithTag("Donkey").transform;
	}
	
	public void Update () 
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		mouse.position=ray.GetPoint( Helpers.DistanceRayPlane(ray,Vector3.up,donkey.position.y) );

		Vector3 vec=mouse.position-donkey.position;
		
		if(vec.magnitude> maxDist)
		{
			vec=vec.normalized*maxDist;
			
			mouse.position=donkey.position+vec;
		}
		
	}
}
