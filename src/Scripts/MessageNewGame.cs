/*
 * Posted on the game channel; RecordKeeper's _NewGame clears game and level values.
 */
using UnityEngine;

[System.Serializable]
public class MessageNewGame : Message
{
	public MessageNewGame() : base("game")
	{
	}
}
