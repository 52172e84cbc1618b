/*
 * Logs a warning, with this object as context, when it awakes.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeCameraTest : MonoBehaviour
{
	public void Awake()
	{
		Debug.LogWarning("Time Camera Test", this);
	}
}
