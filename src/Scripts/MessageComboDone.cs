using UnityEngine;

[System.Serializable]
public class MessageComboDone : Message
{
	public  ScoreCombo combo;
	public MessageComboDone(ScoreCombo combo) : base("gameplay")
	{
		this.combo = combo;
	}
}
