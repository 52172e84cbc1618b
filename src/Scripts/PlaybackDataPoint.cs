/*
 * Serializable record of a timestamped action name with an untyped data payload.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class ActionDataPoint
{
	public float time;
	public  string action;
	public  object data;
	public ActionDataPoint(float time, string action, object data)
	{
		this.time = time;
		this.action = action;
		this.data = data;
	}
}
