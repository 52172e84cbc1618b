/*
 * Lists twenty-eight blend modes, from Normal through AlphaBlend; it is marked Serializable so a
 * field of this type can be saved.
 */
using System;

[Serializable]
public enum BlendModes
{
    Normal,
    Lighten,
    Darken,
    Multiply,
    MultiplyDouble,
    Average,
    Add,
    AddSmooth,
    Subtract,
    Difference,
    Negation,
    Screen,
    Exclusion,
    Overlay,
    SoftLight,
    HardLight,
    ColorDodge,
    ColorBurn,
    LinearDodge,
    LinearBurn,
    LinearLight,
    VividLight,
    PinLight,
    HardMix,
    Reflect,
    Glow,
    Phoenix,
    AlphaBlend
}
