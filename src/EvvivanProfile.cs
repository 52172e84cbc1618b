/*
 * Holds player state from login; gameData holds strings after LoadGameData and ints after SetInt,
 * and GetInt reads both through their invariant text.
 */
using System;
using System.Collections;
using System.Globalization;

[Serializable]
public class EvvivanProfile
{
	public string hash = string.Empty;
	public string name = "Guest";
	public bool online = false;
	public bool subscriber = false;
	public bool purchased = false;
	public Hashtable gameData = new Hashtable();

	public int GetInt(string key, int defaultValue)
	{
		int value;
		if (gameData.Contains(key) && int.TryParse(Helpers.GenericToString(gameData[key]), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) return value;
		return defaultValue;
	}

	public void SetInt(string key, int value)
	{
		gameData[key] = value;
	}

	public void AddToInt(string key, int amount)
	{
		SetInt(key, GetInt(key, 0) + amount);
	}

	public void LoadGameData(string data)
	{
		gameData = new Hashtable();
		// Pieces split on {*}, and key and value on {|}: a{|}5{*}b{|}7 gives a = "5" and b = "7".
		// Pieces without exactly one {|} are dropped, and a later duplicate key wins.
		foreach (string piece in data.Split(new string[] { "{*}" }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] pair = piece.Split(new string[] { "{|}" }, StringSplitOptions.None);
			if (pair.Length == 2) gameData[pair[0]] = pair[1];
		}
	}
}
