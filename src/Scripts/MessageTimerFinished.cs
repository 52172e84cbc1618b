/*
 * Message with no data, tagged "gameplay" through the base constructor.
 */
using UnityEngine;

[System.Serializable]
public class MessageTimerFinished : Message
{
	public MessageTimerFinished() : base("gameplay")
	{
	}
}
