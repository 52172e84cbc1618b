/*
 * A component whose Awake method has an empty body.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeManagerTest : MonoBehaviour
{
	public void Awake()
	{
		
	}
}
