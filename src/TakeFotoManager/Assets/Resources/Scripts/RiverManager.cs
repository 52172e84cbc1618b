/*
 * Holds river volume settings in inspector fields for an object carrying an AudioSource.
 */
using UnityEngine;

[System.Serializable]
public class RiverManager : MonoBehaviour {
	public float volumeMax;
	public float volumeMin;
	public float volumeChangeSpeed;
	
	private float riverVolume;
	
	
	public void  Start (){
		var riverVolumeChannel = (AudioSource) GetComponent(typeof(AudioSource));
	}
	
	public void  ChangeVolume ( float newVolume){
	
	}
	
	
}
