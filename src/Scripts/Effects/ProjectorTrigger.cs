using UnityEngine;
using System.Collections;

[System.Serializable]
public class ProjectorTrigger : MonoBehaviour
{
	public Projector projector;
	
	/// <summary>
	/// Waits a frame before reading the quality setting. At the lowest level the projector stays
	/// off and this component is removed, so triggers stop toggling it.
	/// </summary>
	public IEnumerator Start(){
		yield return null;
		if(QualityManager.instance.currentSetting.qualityLevelIndex <= 0){
			projector.enabled = false;
			Destroy(this); //this component is no longer needed
		}
	}
	
	public void OnTriggerEnter(Collider other){
		if(other.tag == "ProjectorTrigger")
			projector.enabled = true;
	}
	
	public void OnTriggerExit(Collider other){
		if(other.tag == "ProjectorTrigger")
			projector.enabled = false;
	}
}
