/*
 * Play button that stays hidden behind loading text until the "Animatics" level has finished
 * streaming. After that a click starts the game, and hovering swaps its texture.
 */
using UnityEngine;

[System.Serializable]
public class MenuItemPlay : MonoBehaviour {
	public Renderer loadingText;
	public Renderer loadingBlankBar;
	
	private TextMesh textMesh;
	
	public void  Awake (){
		textMesh = (TextMesh) GetComponent(typeof(TextMesh));
	}
	public void  Update (){
		
		
		
		// Polled every frame. The loading text and bar show until streaming completes, then this
		// item's own renderer replaces them.
		if(Application.CanStreamedLevelBeLoaded("Animatics")){
			loadingText.enabled=false;
			loadingBlankBar.enabled=false;
			renderer.enabled=true;
		}else{
			loadingText.enabled=true;
			loadingBlankBar.enabled=true;
			renderer.enabled=false;	
		}
	}
	
	
	public void  OnMouseDown (){
		// A hidden renderer still receives clicks, so a click before streaming ends does nothing.
		if(Application.CanStreamedLevelBeLoaded("Animatics"))
			TitleSceneManager.use.GoToGame();
	}

    public void OnMouseOver ()
    {
		renderer.material.mainTexture = TitleSceneManager.use.rollOverMenuItemTexture;
        
    }
	
    public void OnMouseExit ()
    {
		renderer.material.mainTexture = TitleSceneManager.use.normalMenuItemTexture;
    }
	
	public void  OnDisable (){
		renderer.material.mainTexture = TitleSceneManager.use.normalMenuItemTexture;
	}
}
