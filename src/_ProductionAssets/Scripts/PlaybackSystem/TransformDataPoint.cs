/*
 * One recorded sample: the clock time and the object's world position and rotation at that moment.
 */
using System;
using UnityEngine;

[Serializable]
public class TransformDataPoint
{
	public float time;
	public Vector3 position;
	public Quaternion rotation;
	
	public TransformDataPoint(float time, Vector3 position, Quaternion rotation)
	{
		this.time = time;
		this.position = position;
		this.rotation = rotation;
	}
}
