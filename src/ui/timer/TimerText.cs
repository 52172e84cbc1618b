/*
 * Shows the time left on Timer every frame, formatted by Helpers.FormatTime. In sandbox mode it
 * hides its own text and shows an infinity renderer instead.
 */
using System;
using UnityEngine;

[Serializable]
public class TimerText : MonoBehaviour
{
    private TextMesh textMesh;
    public Renderer infinitiRenderer;

    public void Start()
    {
        textMesh = (TextMesh)GetComponent(typeof(TextMesh));
        if (Global.use.isSandbox)
        {
            renderer.enabled = false;
            infinitiRenderer.enabled = true;
        }
    }

    public void Update()
    {
        // The text keeps updating in sandbox mode, even though its renderer is hidden.
        textMesh.text = Helpers.FormatTime(Timer.use.timeLimit - Timer.use.currentTime);
    }

    public void Main()
    {
    }
}
