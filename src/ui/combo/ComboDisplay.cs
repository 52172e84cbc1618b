/*
 * Shows one combo's count as "xN", looked up from ScoreKeeper by comboName in Start. The text
 * fades with the combo's remaining time, and it bounces in scale each time the count rises.
 */
using System;
using UnityEngine;

[Serializable]
public class ComboDisplay : MonoBehaviour
{
    public string comboName = string.Empty;
    public float bounceStart = 0.5f;
    public float bounceSpeed = 10;
    public float bounceMultiplier = 0.5f;
    private ScoreCombo combo;
    private TextMesh textMesh;
    private int comboNumberCache = 0;
    private Transform transformCache;
    private float bounceAmount = 0;
    private float iconBounceAmount = 0;
    private float bounceStartTime = 0;
    private Vector3 initialScale;
    private Vector3 iconInitialScale;

    public void Start()
    {
        textMesh = (TextMesh)GetComponent(typeof(TextMesh));
        combo = (ScoreCombo)ScoreKeeper.instance.GetCombo(comboName);
        transformCache = transform;
        initialScale = transformCache.localScale;
    }

    public void Update()
    {
        // Only a rise since the last frame restarts the bounce at bounceStart; a drop or a reset
        // does not.
        if (combo.currentCombo > comboNumberCache)
        {
            bounceAmount = bounceStart;
            bounceStartTime = Time.time;
        }
        comboNumberCache = combo.currentCombo;

        // Lerp(0, 1, t) is just t clamped, so a time of 0.4 gives alpha 0.4, a time of 1 or more
        // is opaque, and 0 makes it invisible.
        float alpha = Mathf.Lerp(0, 1, Mathf.Clamp01(combo.currentTime));
        renderer.material.color =
            new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, alpha);

        // combo bounce
        bounceAmount += Time.deltaTime*bounceSpeed;
        // With bounceSpeed 10 the input climbs from 0.5 to 1 in 0.05 s and then holds at 1 until
        // the next rise.
        bounceAmount = Mathf.Clamp01(bounceAmount);

        float bounce = Mathfx.Bounce(bounceAmount)*bounceMultiplier;
        // The bounce adds the same offset to every axis of the original scale rather than
        // multiplying it.
        transformCache.localScale = initialScale + bounce*Vector3.one;

        textMesh.text = string.Format("x{0}", combo.currentCombo);
    }

    public void Main()
    {
    }
}
