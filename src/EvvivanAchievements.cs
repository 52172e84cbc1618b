/*
 * Tracks which achievements the player has earned and reports new ones to the server.
 * LoadAchievements fills status from an id:state list and sets loaded. Did then marks an ID as
 * earned and posts it, and on success starts ShowAchievement, which fetches the icon and spawns an
 * EvvivanAchievementPopup. SaveAchievements writes status back in the same list format.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

[AddComponentMenu("Evvivan/Evvivan Achievements")]
[Serializable]
public class EvvivanAchievements : MonoBehaviour
{
	public Hashtable status;
	public bool loaded = false;
	[HideInInspector] public int count = 0;

	public static EvvivanAchievements instance;

	public void Awake()
	{
		if (instance != null) Destroy(gameObject);
		else
		{
			instance = this;
			transform.parent = null;
			DontDestroyOnLoad(gameObject);
		}
	}

	public void Start()
	{
		// With the debug hash an empty list is loaded, so loaded turns true and Did can run.
		if (Evvivan.instance.profile.hash == "debug") LoadAchievements(string.Empty);
	}

	public IEnumerator Did(int id)
	{
		if (Global.instance.debug) Debug.Log("Completed achievement " + id, this);

		if (loaded && Evvivan.instance.profile.online)
		{
			if (Global.use.isSandbox) yield break;

			if (!status.Contains(id)) status[id] = 0;

			if (status[id].Equals(0))
			{
				// The ID is marked earned before the request, so repeated calls for it send once,
				// even if the request fails.
				status[id] = 1;

				EvvivanForm form = Evvivan.GetForm();
				form.AddField("hash", Evvivan.instance.profile.hash);
				form.AddField("id", string.Empty + id);
				yield return form.Submit("player_achievement");

				if (form.OK())
				{
					var lines = form.GetLines();
					StartCoroutine(ShowAchievement(id, int.Parse(lines[1], CultureInfo.InvariantCulture), lines[2], lines[3]));
				}
			}
		}

		yield return null;
	}

	public void DidWithoutYield(int id)
	{
		StartCoroutine(Did(id));
	}

	public IEnumerator ShowAchievement(int id, int points, string name, string description)
	{
		WWW www = new WWW(Evvivan.GetBaseURL("img/achievements/64/" + id + ".jpg"));

		yield return www;

		// If the icon download fails, no popup is shown.
		if (www.error == null)
		{
			GameObject newAchievement = new GameObject("achievement popup");
			EvvivanAchievementPopup popup = (EvvivanAchievementPopup)newAchievement.AddComponent(typeof(EvvivanAchievementPopup));
			popup.texture = www.texture;
			popup.achievement = name;
			popup.description = description;
			popup.points = points;
			yield return null;
		}

		yield return null;
	}
	
	public void LoadAchievements(string data)
	{
		status = new Hashtable();
		
		// Input like 3:1|7:0 maps 3 to 1 and 7 to 0. Pieces without exactly one colon, including
		// the one from an empty string, are skipped, while non-numeric parts throw.
		string[] pieces = data.Split("|"[0]);
		foreach (string piece in pieces)
		{
			string[] pair = piece.Split(":"[0]);
			if (pair.Length == 2)
			{
				int id = int.Parse(pair[0], CultureInfo.InvariantCulture);
				int state = int.Parse(pair[1], CultureInfo.InvariantCulture);
				
				status[id] = state;
			}
		}
		
		loaded = true;
	}
	
	public string SaveAchievements()
	{
		string data = string.Empty;
		foreach (int id in status.Keys)
		{
			data += id + ":" + status[id] + "|";
		}
		if (data.Length == 0) return data;
		// Drops the trailing '|'; an empty status gives an empty string.
		return data.Substring(0, data.Length - 1);
	}
}
