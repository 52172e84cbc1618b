/*
 * Menu item that opens the how-to screen on click and swaps to the rollover texture while hovered.
 */
using UnityEngine;

[System.Serializable]
public class MenuItemHowTo : MonoBehaviour {
	public void  OnMouseDown (){
		TitleSceneManager.use.GoToHowTo();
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
	/// Clears any hover highlight when disabled.
	/// </summary>
	public void  OnDisable (){
		renderer.material.mainTexture = TitleSceneManager.use.normalMenuItemTexture;
	}
}
