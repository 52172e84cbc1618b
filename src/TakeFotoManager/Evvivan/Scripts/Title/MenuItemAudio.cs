/*
 * Title-menu speaker icon for either music or effects. A click flips the matching mute flag on
 * Global.instance, and the icon shows the off or on material.
 */
using UnityEngine;

[System.Serializable]
public class MenuItemAudio : MonoBehaviour {
	public EnumAudioOption audioOption;
	
	public Renderer speakerRenderer;
	public Material speakerOnMaterial;
	public Material speakerOffMaterial;


	
	public void  Start (){
		UpdateVisuals();
	}

	/// <summary>
	/// The two checks are separate, so an option that is neither music nor effects leaves the
	/// material unchanged.
	/// </summary>
	public void  UpdateVisuals (){
		if(audioOption==EnumAudioOption.music){
			if(Global.instance.muteMusic){
				speakerRenderer.material=speakerOffMaterial;
			}else{
				speakerRenderer.material=speakerOnMaterial;	
			}
			
		}
		if(audioOption==EnumAudioOption.effects){
			if(Global.instance.muteSound){
				speakerRenderer.material=speakerOffMaterial;
			}else{
				speakerRenderer.material=speakerOnMaterial;	
			}
		}
	}

	public void  OnMouseDown (){
		if(audioOption==EnumAudioOption.music){
			Global.instance.muteMusic=!Global.instance.muteMusic;
		}
		if(audioOption==EnumAudioOption.effects){
			Global.instance.muteSound=!Global.instance.muteSound;
		}
		// Refreshes right after the toggle so the icon matches the new flag.
		UpdateVisuals();
	}
	

}
