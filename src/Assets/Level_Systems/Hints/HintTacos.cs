/*
 * Shows a short taco popup shifted up from its base rect, and skips it in sandbox mode. Start
 * positions it, fades it in, and fades it out after three seconds or at the first left click,
 * after which FadeOut destroys the object. The fade field drives the window alpha in OnGUI, and
 * isDone stops FadeIn once FadeOut has begun.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Gameplay/Hint Popups/Hint Tacos")]
public class HintTacos : MonoBehaviour{

    public GUISkin skin;

    private Rect rect;
    private int verticalOffset;
    private bool isDone = false;
    private float fade = 0f;

    public IEnumerator Start(){
        if(Global.use.isSandbox){
            Destroy(gameObject);
            yield break;
        }

        float screenHeight = Camera.main.camera.pixelHeight;
        // The cast binds before the division, so this is integer division: 1080 pixels gives 360,
        // and 1000 gives 333.
        verticalOffset = (int) screenHeight/3;

        rect = Helpers.RectCentered(250, 100);
        // Subtracting moves the window up, because GUI y grows downward.
        rect.y += -verticalOffset;
        StartCoroutine(FadeIn());
        yield return new WaitForSeconds(3f);

        StartCoroutine(FadeOut());
    }

    public void OnGUI(){
        GUI.skin = skin;
        Color color = GUI.color;
        color.a = fade;
        GUI.color = color;
        GUILayout.BeginArea(rect, "Tacos!", "window");
        GUILayout.Label("Donkey wants delicious tacos.");
        GUILayout.EndArea();
    }

    public void Update(){
        if(Input.GetMouseButtonDown(0)) StartCoroutine(FadeOut());
    }

    public IEnumerator FadeIn(){
        
        while(fade < 1f){
            if(isDone) yield break;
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
