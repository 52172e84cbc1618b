/*
 * Message with no data, tagged "gameplay" through the base constructor.
 */
using UnityEngine;

[System.Serializable]
public class MessageDonkeyEscaped : Message
{
	public MessageDonkeyEscaped() : base("gameplay")
	{
	}
}
