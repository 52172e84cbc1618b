/*
 * Also posted on the game channel; RecordKeeper's _NewLevel clears only level values.
 */
using UnityEngine;

[System.Serializable]
public class MessageNewLevel : Message
{
	public MessageNewLevel() : base("game")
	{
	}
}
