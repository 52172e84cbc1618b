/*
 * Routes messages by channel name to components. Posting only appends to a static queue, and each
 * LateUpdate delivers everything queued. For every listener on the message's channel, it calls a
 * method named underscore plus the type name without Message, which must take exactly that type. A
 * handler that returns IEnumerator is started as a coroutine on its listener, and an exception
 * from one handler is logged without stopping the others.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class Messenger : MonoBehaviour
{
	public static Messenger instance;
	public static Messenger use;
	/// <summary>
	/// The queue is static, so messages posted before any Messenger exists wait here.
	/// </summary>
	private static List<Message> queue = new List<Message>();
	private Dictionary<string, List<Component>> listeners = new Dictionary<string, List<Component>>();

	public void Awake()
	{
		if (instance != null) { Destroy(gameObject); return; }
		if ((object)instance != null) queue.Clear(); // the old Messenger is gone with its world: drop its leftovers
		instance = this;
		use = this;
		transform.parent = null;
		DontDestroyOnLoad(gameObject);
	}

	public static void Post(Message msg)
	{
		queue.Add(msg);
	}

	public void Listen(string channel, Component listener)
	{
		if (!listeners.ContainsKey(channel)) listeners[channel] = new List<Component>();
		// A component is listed at most once per channel.
		if (!listeners[channel].Contains(listener)) listeners[channel].Add(listener);
	}

	public void StopListen(string channel, GameObject listener)
	{
		// Drops every component of that object and any destroyed one.
		if (listeners.ContainsKey(channel)) listeners[channel].RemoveAll(c => c == null || c.gameObject == listener);
	}

	public void LateUpdate()
	{
		// Count is read on each pass, so messages a handler posts during delivery are delivered in
		// this same LateUpdate before the clear.
		for (int i = 0; i < queue.Count; i++) Deliver(queue[i]);
		queue.Clear();
	}

	private void Deliver(Message msg)
	{
		List<Component> list;
		if (!listeners.TryGetValue(msg.channel, out list)) return;
		list.RemoveAll(c => c == null);
		Type type = msg.GetType();
		// MessageNewGame becomes _NewGame.
		string name = "_" + type.Name.Substring("Message".Length);
		foreach (Component listener in list.ToArray())
		{
			if (listener == null) continue;
			MethodInfo method = listener.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { type }, null);
			if (method == null) continue;
			try
			{
				IEnumerator routine = method.Invoke(listener, new object[] { msg }) as IEnumerator;
				if (routine != null) ((MonoBehaviour)listener).StartCoroutine(routine);
			}
			catch (Exception e)
			{
				// Invoke wraps handler exceptions, so the inner one is logged.
				Debug.LogError(e.InnerException ?? e);
			}
		}
	}
}
