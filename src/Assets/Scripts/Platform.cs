/*
 * An empty component; its Update does nothing.
 */
using UnityEngine;

[System.Serializable]
public class Platform : MonoBehaviour
{
	
	public void Update(){
		

	}
}
