/*
 * Shows a popup window near the top of the screen explaining how to run and jump. It works like
 * HintKick: a half-second fade-in and a fade-out after three seconds or on a left click, then the
 * object destroys itself. It does nothing in sandbox mode.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu ("Gameplay/Hint Popups/Hint Movement")]
public class HintMovement : MonoBehaviour
{

	public GUISkin skin;

	private Rect rect;

	private int verticalOffset;

	private bool isDone = false;
	private float fade = 0;

	public IEnumerator Start () {

		if (Global.use.isSandbox) {
			Destroy(gameObject);
			yield break;
		}

		float height = Camera.main.camera.pixelHeight;
		// A third of the camera's pixel height becomes the upward shift of the box.
		verticalOffset=(int) (height/3);
		
		rect = Helpers.RectCentered(250,100);
		rect.y-=verticalOffset;
		
		StartCoroutine(FadeIn());
		
		yield return new WaitForSeconds(3f);
		
		StartCoroutine(FadeOut());
		
	}

	public void OnGUI () {

		GUI.skin=skin;

		Color c = GUI.color;
		c.a=fade;
		GUI.color=c;

		GUILayout.BeginArea(rect,"Movement","window");
		
		GUILayout.Label("Run and jump with Arrow Keys/WASD and spacebar to get to tacos.");
		
		GUILayout.EndArea();
		
	}
	
	public void Update () {
		
		// A left click dismisses the hint early by starting the fade-out.
		if (Input.GetMouseButtonDown(0)) StartCoroutine(FadeOut());
		
	}

	public IEnumerator FadeIn () {
		while (fade<1f) {
			if (isDone) yield break;
			fade=fade+Time.deltaTime/0.5f;
			yield return 0;
		}
		fade=1f;
		yield break;
	}
	
	public IEnumerator FadeOut () {
		// Setting `isDone` first halts any fade-in still running. Alpha then drops by one per
		// second, so from full opacity the popup is gone after about a second.
		isDone=true;
		while (fade>0f) {
			fade=fade-Time.deltaTime;
			yield return 0;
		}
		fade=0;
		Destroy(gameObject);
		yield break;
	}

}
