/*
 * Pairs a name, matched against event types, with a prefab and a spawn locator.
 */
using System;
using UnityEngine;

[Serializable]
public class TimelineIconSpawner
{
    public string name;
    public Transform locator;
    public Transform prefab;

    public void Main()
    {
    }
}
