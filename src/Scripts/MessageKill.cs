/*
 * Message holding a Killable, tagged "gameplay" through the base constructor.
 */
using UnityEngine;

[System.Serializable]
public class MessageKill : Message
{
	public  Killable killable;
	public MessageKill(Killable killable) : base("gameplay")
	{
		this.killable = killable;
	}
}
