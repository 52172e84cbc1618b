/*
 * Names three terrain surface kinds, with None as the zero default.
 */
using System;

[Serializable]
public enum TerrainSurface
{
    None,
    Grass,
    Water
}
