/*
 * Holds one recording: timed transform samples, timed actions, and per-animation sample lists
 * keyed by animation state name.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PlaybackData
{	
	public ArrayList transformData;
	public ArrayList actionData;
	public Hashtable animationsData; // AnimationData
	
	public PlaybackData(int transformDataSize)
	{
		// The size sets only the initial capacity; the list still starts empty.
		transformData = new ArrayList(transformDataSize);
		actionData = new ArrayList();
		animationsData = new Hashtable();
	}
}
