/*
 * Names three build targets; Global.use.build holds one and is compared against EvvivanStandalone.
 */
using System;

[Serializable]
public enum EnumBuildTarget
{
    EvvivanWeb,
    EvvivanStandalone,
    Shockwave
}
