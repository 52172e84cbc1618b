/*
 * Constructing any message queues it at once; Messenger delivers it in its next LateUpdate.
 */
using UnityEngine;

[System.Serializable]
public class Message
{
	public string channel;
	public Message(string channel)
	{
		this.channel = channel;
		Messenger.Post(this);
	}
}
