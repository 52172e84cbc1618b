/*
 * Message with no data, built with the "time" tag instead of "gameplay".
 */
using UnityEngine;

[System.Serializable]
public class MessageTimeRewind : Message
{
	public MessageTimeRewind() : base("time")
	{
	}
}
