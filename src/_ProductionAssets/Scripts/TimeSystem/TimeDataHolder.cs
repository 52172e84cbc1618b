/*
 * Holds a list of tracking data with a prefab transform; the constructor stores both references.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TimeDataHolder
{
	public ArrayList trackingData = new ArrayList();
	public Transform prefab;
	
	public TimeDataHolder(ArrayList trackingData, Transform prefab)
	{
		this.trackingData = trackingData;
		this.prefab = prefab;
	}
}
