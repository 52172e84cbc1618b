/*
 * Quality option in the title menu. A click asks QualityManager to switch to qualityName. The item
 * underlines itself when it is the current setting. It draws white if that setting passed every
 * graphics test and gray otherwise.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuItemQuality : MonoBehaviour {

	public string qualityName="";
	public Renderer underlineRenderer;
      
   
    public IEnumerator Start (){
		Messenger.instance.Listen("quality",this);
		// Waits until QualityManager and its current setting exist, since UpdateVisuals reads both
		// without checks.
		while ( QualityManager.instance == null   || QualityManager.instance.currentSetting == null )
            yield return null;
		
		UpdateVisuals();
    }

    public void OnMouseDown ()
    {
        QualityManager.instance.SetQualitySetting( qualityName );
    }

	
	/// <summary>
	/// Runs on "quality" channel messages so every option redraws after any change.
	/// </summary>
	public void  _QualityUpdated (MessageQualityUpdated  msg){
		UpdateVisuals();	
	}
	public void  UpdateVisuals (){
		if(QualityManager.instance.currentSetting.name == qualityName){
			underlineRenderer.enabled=true;
		}else{
			underlineRenderer.enabled=false;
		}
		// Uses the first setting whose name matches. With no match, the color stays as it was.
		for (int i = 0; i < QualityManager.instance.qualitySettings.Length; i++) {
			if(QualityManager.instance.qualitySettings[i].name !=  qualityName)
				continue;
			
			if(QualityManager.instance.qualitySettings[i].testResults == GraphicsTestResults.PassedAll){
				renderer.material.color = Color.white;
			}else{
				renderer.material.color = Color.gray;	
			}
			break;
		}
	}
}
