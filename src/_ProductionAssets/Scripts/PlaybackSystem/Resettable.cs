/*
 * At Start, creates a separate Resetter object and points it at this object.
 */
using System;
using UnityEngine;

[Serializable]
public class Resettable : MonoBehaviour
{
	public void Start()
	{
		Resetter resetter = new GameObject("Resetter - " + gameObject.name).AddComponent<Resetter>();
		resetter.initialObject = gameObject;
	}
}
