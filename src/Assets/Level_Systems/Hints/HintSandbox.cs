/*
 * Shows a sandbox-mode notice over a darkened screen and pauses the game while it is up. FadeIn
 * sets Time.timeScale to 0 and raises fade. The Begin button or the Return key starts FadeOut,
 * which lowers fade, restores timeScale to 1 and destroys the object. The isDone flag ends FadeIn
 * early and makes repeat FadeOut calls return at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Gameplay/Hint Popups/Sandbox Hint")]
public class HintSandbox : MonoBehaviour{

    public GUISkin skin;

    private bool isDone = false;
    private float fade = 0f;
    private Rect rect;

    public void Start () {
        rect = Helpers.RectCentered(250, 180);

        StartCoroutine(FadeIn());
    }

    public void OnGUI () {
        GUI.skin = skin;
        // The backdrop tint reaches only half opacity at fade 1, so the overlay stays partly
        // see-through.
        GUI.color = new Color(0.2f,0.2f,0.2f,0.5f*fade);
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "blackoutbutton");
        
        // The colour is reset to white before its alpha is taken, so the window is not tinted by
        // the grey backdrop colour.
        GUI.color = Color.white;
        Color color = GUI.color;
        color.a = fade;
        GUI.color = color;
        GUILayout.BeginArea(rect, "Sandbox Mode", "window");
        GUILayout.Label("Play indefinitely in Sandbox Mode!");
        GUILayout.Label("Achievements and leaderboards will be disabled.");
        GUILayout.Label("Press ESC when you've had your fill.");

        GUILayout.FlexibleSpace();
        if(GUILayout.Button("Begin")) StartCoroutine(FadeOut());
        GUILayout.EndArea();
    }

    public void Update () {
        if(Input.GetKeyDown("return")) StartCoroutine(FadeOut());
    }

    public IEnumerator FadeIn(){
        Time.timeScale = 0f;

        while(fade < 1f){
            if(isDone) yield break;
            // Global.realDeltaTime is used because Time.deltaTime is zero while timeScale is 0,
            // which would leave fade stuck at 0.
            fade += Global.realDeltaTime/0.5f;
            yield return 0;
        }
        fade = 1f;
    }

    public IEnumerator FadeOut(){

        if(isDone) yield break;
        isDone = true;
        while(fade > 0f){
            fade -= Global.realDeltaTime;
            yield return 0;
        }
        fade = 0f;

        Time.timeScale = 1f;
        Destroy(gameObject);
    }
}
