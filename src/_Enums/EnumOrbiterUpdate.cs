/*
 * Names the three Unity frame callbacks a value can select.
 */
using System;

[Serializable]
public enum EnumOrbiterUpdate
{
    Update,
    LateUpdate,
    FixedUpdate
}
