/*
 * Serializable pair of a score type name and its points, 100 by default.
 */
using Boo.Lang;

[System.Serializable]
public class ScoreAmount
{
	public string scoreType;
	public int amount = 100;
}
