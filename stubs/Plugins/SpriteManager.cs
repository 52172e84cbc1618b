// Plain stand-in for the community plugin script SpriteManager that the game calls; own code written from its callers, not the original.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Sprite
{
    public GameObject client;
    public bool hidden;
    public int drawLayer;
    public float width, height;
    public Vector2 lowerLeftUV, uvDimensions;
    public bool billboarded;

    public void SetSizeXY(float w, float h)
    {
        width = w;
        height = h;
    }
}

public class SpriteManager : MonoBehaviour
{
    public List<Sprite> sprites = new List<Sprite>();

    public Sprite AddSprite(GameObject client, float width, float height, Vector2 lowerLeftUV, Vector2 uvDimensions, bool billboarded)
    {
        Sprite s = new Sprite { client = client, width = width, height = height, lowerLeftUV = lowerLeftUV, uvDimensions = uvDimensions, billboarded = billboarded };
        sprites.Add(s);
        return s;
    }

    public void RemoveSprite(Sprite s)
    {
        sprites.Remove(s);
    }

    /// <summary>
    /// This body is empty in the stub, whereas the plugin recalculates the bounds of its shared
    /// sprite mesh here.
    /// </summary>
    public void UpdateBounds()
    {
    }

    public void SortDrawingOrder()
    {
        sprites = sprites.OrderBy(s => s.drawLayer).ToList();
    }
}
