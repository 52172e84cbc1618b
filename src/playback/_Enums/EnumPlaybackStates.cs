/*
 * Names the three playback states: pause, forward and reverse.
 */
using System;

[Serializable]
public enum EnumPlaybackStates
{
    pause,
    forward,
    reverse
}
