/*
 * Message holding the Collectable that was collected, tagged "gameplay".
 */
using UnityEngine;

[System.Serializable]
public class MessageCollect : Message
{
	public  Collectable collectable;
	public MessageCollect(Collectable collectable) : base("gameplay")
	{
		this.collectable = collectable;
	}
}
