/*
 * Names trigger kinds; Unset is the zero default before one is chosen.
 */
using System;

[Serializable]
public enum EnumTriggerTypes
{
    Unset,
    Cannon,
    Stairs,
    Bridge,
    Door
}
