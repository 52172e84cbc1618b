/*
 * Pauses the game behind a darkened overlay and asks the player to press the time-travel key, and
 * skips this in sandbox mode. FadeIn sets timeScale to 0. Holding the Reset input starts FadeOut,
 * which restores timeScale to 1 and destroys the object. The fade field drives both the backdrop
 * and window alpha, and isDone halts FadeIn and turns repeated FadeOut calls into no-ops.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Gameplay/Hint Popups/Hint Time Travel")]
public class HintTimeTravel : MonoBehaviour{

    public GUISkin skin;

    private Rect rect;
    private bool isDone = false;
    private float fade = 0f;

    public void Start () {
        if(Global.use.isSandbox){
            Destroy(gameObject);
            return;
        }
        rect = Helpers.RectCentered(250, 140);

        StartCoroutine(FadeIn());
    }

    public void OnGUI () {
        GUI.skin = skin;
        GUI.color = new Color(0.2f,0.2f,0.2f,0.5f*fade);
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "blackoutbutton");
        
        GUI.color = Color.white;
        Color color = GUI.color;
        color.a = fade;
        GUI.color = color;
        GUILayout.BeginArea(rect, "Time Travel", "window");
        GUILayout.Label("Press R (or C) to Time Travel!");
        GUILayout.Label("Try this now...");
        GUILayout.EndArea();
    }

    public void Update () {
        // GetButton is true on every frame the button is held, so FadeOut is started repeatedly;
        // the isDone check at its top makes the extra runs exit at once.
        if(Input.GetButton("Reset")) StartCoroutine(FadeOut());
    }

    public IEnumerator FadeIn(){
        Time.timeScale = 0f;

        while(fade < 1f){
            if(isDone) yield break;
            // Real time is needed here because scaled deltaTime is zero while paused; at this rate
            // fade reaches 1 after half a second.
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
