/*
 * Names the two audio option channels: music and effects.
 */
using System;

[Serializable]
public enum EnumAudioOption
{
    music,
    effects
}
