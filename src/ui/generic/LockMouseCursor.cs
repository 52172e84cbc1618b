/*
 * Locks the mouse cursor once, when this component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class LockMouseCursor : MonoBehaviour
{
    public void Start()
    {
        Screen.lockCursor = true;
    }

    public void Main()
    {
    }
}
