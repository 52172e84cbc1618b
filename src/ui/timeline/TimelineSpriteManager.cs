/*
 * Publishes this object's SpriteManager through the static use field. A second instance logs a
 * message and disables itself, leaving the first in place.
 */
using System;
using UnityEngine;

[Serializable]
public class TimelineSpriteManager : MonoBehaviour
{
    public static SpriteManager use;

    public void Awake()
    {
        if (use)
        {
            Debug.Log("Timeline SpriteManager already exists.");
            enabled = false;
        }
        else
        {
            use = (SpriteManager)GetComponent(typeof(SpriteManager));
        }
    }

    public void Main()
    {
    }
}
