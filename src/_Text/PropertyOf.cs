/*
 * On the standalone build, writes the order's name and email into this object's TextMesh as an
 * ownership line; other builds get empty text.
 */
using System;
using UnityEngine;

[Serializable]
public class PropertyOf : MonoBehaviour
{
    public void Start()
    {
        string text = String.Empty;
        if (Global.use.build == EnumBuildTarget.EvvivanStandalone)
            text = string.Format("Property of {0}\n<{1}>",
                                 EvvivanCookies.GetString("orderName"), EvvivanCookies.GetString("orderEmail"));
        // Anything past 60 characters is cut and "..." is added, so a 75-character line shows 63
        // characters.
        if (text.Length > 60)
            text = text.Substring(0, 60) + "...";
        TextMesh tm = (TextMesh)GetComponent(typeof(TextMesh));
        if (tm)
            tm.text = text;
    }

    public void Main()
    {
    }
}
