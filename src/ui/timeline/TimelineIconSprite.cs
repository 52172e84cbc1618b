/*
 * Registers a square sprite for its object with the timeline sprite manager, grows it over about
 * 1/berpSpeed seconds using Mathfx.Berp, then stops animating. Disabling the object removes the
 * sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class TimelineIconSprite : MonoBehaviour
{
    public float size = 3;
    public Vector2 lowerLeftUV = Vector2.zero;
    public Vector2 dimensionsUV = Vector2.zero;
    public float berpSpeed = 3;
    private Sprite sprite;
    private float startTime = 0;
    private bool isAnimating = true;

    public void Awake()
    {
        // TimelineSpriteManager.use must already be set, so the manager's Awake has to run before
        // this one.
        sprite = TimelineSpriteManager.use.AddSprite(gameObject, size, size, lowerLeftUV, dimensionsUV, false);
        TimelineSpriteManager.use.UpdateBounds();
        startTime = Time.time;
    }

    public void Update()
    {
        if (!isAnimating)
            return;
        // With berpSpeed 3, progress reaches 1 after about a third of a second.
        var progress = (Time.time - startTime)*berpSpeed;
        var berpedTime = Mathfx.Berp(progress);
        var newSize = berpedTime*size;
        sprite.SetSizeXY(newSize, newSize);
        // Stops only once progress exceeds 1, so the last size applied comes from Berp of a value
        // just past 1.
        if (progress > 1)
        {
            isAnimating = false;
        }
    }

    public void OnDisable()
    {
        TimelineSpriteManager.use.RemoveSprite(sprite);
    }

    public void SetDrawLayer(int drawLayer)
    {
        sprite.drawLayer = drawLayer;
    }

    public void Main()
    {
    }
}
