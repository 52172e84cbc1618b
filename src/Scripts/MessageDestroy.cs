/*
 * Message holding the Destroyable that was destroyed, tagged "gameplay".
 */
using UnityEngine;

[System.Serializable]
public class MessageDestroy : Message
{
	public  Destroyable destroyable;
	public MessageDestroy(Destroyable destroyable) : base("gameplay")
	{
		this.destroyable = destroyable;
	}
}
