/*
 * Component whose per-frame update has an empty body.
 */
using UnityEngine;

[System.Serializable]
public class RiverSoundTrigger : MonoBehaviour {
	
	public void  Update (){}
}
