/*
 * Clicking this object returns to the main menu.
 */
using UnityEngine;

[System.Serializable]
public class MenuItemMainMenu : MonoBehaviour {
	public void  OnMouseDown (){
		TitleSceneManager.use.GoToMainMenu();
	}
}
