/*
 * Exit menu item that is visible and clickable only in the standalone build. Elsewhere a blank bar
 * is drawn in its place. It highlights on mouse-over.
 */
using UnityEngine;

[System.Serializable]
public class MenuItemExit : MonoBehaviour {
	public Renderer blankBar;
	private bool exitAvailable=false;
	
	public void  Awake (){
		Component c = GetComponent(typeof(TextMesh));
	}
	public void  Update (){
		// Checked every frame, so the visible state follows the current build target.
		exitAvailable=Global.use.build==EnumBuildTarget.EvvivanStandalone;
		
		blankBar.renderer.enabled=!exitAvailable;
		renderer.enabled=exitAvailable;
	}
	
	public void  OnMouseDown (){
		// Hiding the renderer does not stop mouse events, so the click is guarded here too.
		if(exitAvailable)
			Application.Quit();
	}

    public void OnMouseOver ()
    {
		renderer.material.mainTexture = TitleSceneManager.use.rollOverMenuItemTexture;
        
    }
	
    public void OnMouseExit ()
    {
		renderer.material.mainTexture = TitleSceneManager.use.normalMenuItemTexture;
    }
	
	/// <summary>
	/// Resets the texture so a disabled item does not come back highlighted.
	/// </summary>
	public void  OnDisable (){
		renderer.material.mainTexture = TitleSceneManager.use.normalMenuItemTexture;
	}
}
