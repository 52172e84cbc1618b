/*
 * Names six anchors, three along the top and three along the bottom.
 */
using System;

[Serializable]
public enum TextTickerAnchor
{
    TopLeft,
    TopCenter,
    TopRight,
    BottomLeft,
    BottomCenter,
    BottomRight
}
