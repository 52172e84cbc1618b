/*
 * Names the three scopes a record can be kept at.
 */
using System;

[Serializable]
public enum EnumRecordScope
{
    Level,
    Game,
    Global
}
