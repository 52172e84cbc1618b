/*
 * Message for a finished combo that keeps its own ScoreCombo copy of type, name, count and time.
 */
using UnityEngine;

[System.Serializable]
public class MessageComboDone : Message
{
	public  ScoreCombo combo;
	public MessageComboDone(ScoreCombo combo) : base("gameplay")
	{
		this.combo = new ScoreCombo { type = combo.type, name = combo.name, currentCombo = combo.currentCombo, currentTime = combo.currentTime };
	}
}
