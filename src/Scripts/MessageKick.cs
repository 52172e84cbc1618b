/*
 * Message holding the Kickable that was kicked, tagged "gameplay".
 */
using UnityEngine;

[System.Serializable]
public class MessageKick : Message
{
	public  Kickable kicked;
	public MessageKick(Kickable kicked) : base("gameplay")
	{
		this.kicked = kicked;
	}
}
