/*
 * Names the four kinds of value a record can hold.
 */
using System;

[Serializable]
public enum EnumRecordType
{
    Int,
    Float,
    Time,
    Distance
}
