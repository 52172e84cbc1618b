/*
 * Serializable holders for a named animation's sample list and for one weight and playback-time
 * sample; AnimationData starts with capacity dataSize but no entries.
 */
using System;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class AnimationData
{
	public  string name;
	public  System.Collections.ArrayList data;
	public AnimationData(string name, int dataSize)
	{
		this.name = name;
		data = new System.Collections.ArrayList(dataSize);
	}
}
[System.Serializable]
public class AnimationDataPoint
{
	public float weight;
	public float animationTime;
	public AnimationDataPoint(float weight, float animationTime)
	{
		this.weight = weight;
		this.animationTime = animationTime;
	}
}
