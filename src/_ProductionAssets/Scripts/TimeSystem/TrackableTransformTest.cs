/*
 * Logs a warning, with this object as context, when it awakes.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackableTransformTest : MonoBehaviour
{
	public void Awake()
	{
		Debug.LogWarning("Trackable Transform Test", this);
	}
}
