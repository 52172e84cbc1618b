/*
 * Shows a message window titled header, with body as its text and a button that destroys the
 * popup's object.
 */
using System;
using UnityEngine;

[AddComponentMenu("Evvivan/Evvivan Popup")]
[Serializable]
public class EvvivanPopup : MonoBehaviour
{
	public string header = string.Empty;
	public string body = string.Empty;
	public string buttonText = "OK";

	public void OnGUI()
	{
		GUI.matrix = Global.instance.guiMatrix;
		GUI.skin = Evvivan.instance.evvivanSkin;
		// The instance id keeps the window ids of several popups apart.
		GUILayout.Window(GetInstanceID(), Helpers.RectCentered(300, 200), Window, header);
	}

	private void Window(int id)
	{
		GUILayout.Label(body);
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(buttonText)) Destroy(gameObject);
	}
}
