/*
 * Shows a fading popup about riding your past donkey self, unless the game is in sandbox mode.
 * Start places the window, runs FadeIn, and starts FadeOut after seven seconds; a left click
 * starts FadeOut early. FadeIn and FadeOut share the fade field, which OnGUI uses as the window's
 * alpha. They also share isDone, which stops FadeIn once fading out has begun, and FadeOut
 * destroys the object when done.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Gameplay/Hint Popups/Hint Previous Donkeys")]
public class HintPreviousDonkeys : MonoBehaviour{

    public GUISkin skin;

    private Rect rect;
    private int horizontalOffset;
    private bool isDone = false;
    private float fade = 0f;

    public IEnumerator Start(){
        if(Global.use.isSandbox){
            Destroy(gameObject);
            yield break;
        }

        float screenHeight = Camera.main.camera.pixelHeight;
        horizontalOffset = (int)(screenHeight/2.5f);

        rect = Helpers.RectCentered(250, 150);
        rect.x -= horizontalOffset;
        StartCoroutine(FadeIn());
        yield return new WaitForSeconds(7f);

        StartCoroutine(FadeOut());
    }

    public void OnGUI(){
        GUI.skin = skin;
        Color color = GUI.color;
        color.a = fade;
        GUI.color = color;

        GUILayout.BeginArea(rect, "Time Travel Donkeys", "window");
        GUILayout.Label("Hey, your old donkey self is still here!");
        GUILayout.Label("You can jump off him or ride him around to get to new places... ");
        GUILayout.Label("And more tacos!");
        GUILayout.EndArea();
    }

    public void Update(){
        if(Input.GetMouseButtonDown(0)) StartCoroutine(FadeOut());
    }

    public IEnumerator FadeIn(){
        
        while(fade < 1f){
            if(isDone) yield break;
            // Dividing by 0.5 makes the fade-in take half a second of scaled time, while FadeOut's
            // plain deltaTime takes one second to go from 1 to 0.
            fade += Time.deltaTime/0.5f;
            yield return 0;
        }
        fade = 1f;
    }

    public IEnumerator FadeOut(){

        isDone = true;
        while(fade > 0f){
            fade -= Time.deltaTime;
            yield return 0;
        }
        fade = 0f;

        Destroy(gameObject);
    }
}
