/*
 * Persistent singleton holding run flags, the game level name and the GUI matrix the Evvivan
 * windows use. It starts the game or sandbox level, runs the login form and then loads Title. It
 * also tracks frame time in real seconds and draws the DebugWatch groups when debug is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Global : MonoBehaviour
{
	public bool isSandbox = false;
	public bool debug = false;
	public bool muteSound = false;
	public bool muteMusic = false;
	public EnumBuildTarget build = EnumBuildTarget.EvvivanWeb;
	public string gameVersion = "1.0";
	public int assetServerVersion = 0;
	public string levelGame = "Game";
	public Matrix4x4 guiMatrix = Matrix4x4.identity;
	public HintSandbox hintSandbox;

	public static float realDeltaTime = 0;
	private float lastRealTime = 0;

	public static Global instance;
	public static Global use;

	public void Awake()
	{
		// Any later Global destroys its own object, and the first one stays.
		if (instance != null) { Destroy(gameObject); return; }
		instance = this;
		use = this;
		transform.parent = null;
		DontDestroyOnLoad(gameObject);
		lastRealTime = Time.realtimeSinceStartup;
	}

	public void Update()
	{
		// realtimeSinceStartup ignores Time.timeScale, so this static value still advances while
		// the game is slowed or stopped.
		realDeltaTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;
	}

	public IEnumerator WaitForRealSeconds(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end) yield return null;
	}

	public void FlowGame()
	{
		isSandbox = false;
		Application.LoadLevel(levelGame);
	}

	/// <summary>
	/// This is a coroutine: the hint is cloned only after one frame, once the game level has
	/// loaded.
	/// </summary>
	public IEnumerator FlowSandbox()
	{
		isSandbox = true;
		Application.LoadLevel(levelGame);
		yield return null;
		if (hintSandbox != null) Instantiate(hintSandbox);
	}

	public void FlowLogin(bool force)
	{
		StartCoroutine(Login(force));
	}

	private IEnumerator Login(bool force)
	{
		EvvivanProfile profile = Evvivan.instance.profile;
		// The server is skipped when the profile is already online, unless forced.
		if (force || !profile.online)
		{
			string hash = EvvivanCookies.GetString("hash");
			// An empty cookie keeps the profile's current hash.
			if (hash != string.Empty) profile.hash = hash;
			EvvivanForm form = Evvivan.GetForm();
			yield return form.Submit("player_login");
			profile.online = form.OK();
			if (profile.online)
			{
				// Reply lines after OK are: 1 name, 2 subscriber flag, 3 purchased flag ("1" means
				// true), 4 achievements and 5 game data.
				profile.name = form.GetLine(1);
				profile.subscriber = form.GetLine(2) == "1";
				profile.purchased = form.GetLine(3) == "1";
				if (EvvivanAchievements.instance != null) EvvivanAchievements.instance.LoadAchievements(form.GetLine(4));
				profile.LoadGameData(form.GetLine(5));
			}
		}
		// Title loads whatever the outcome, including when the login was skipped.
		Application.LoadLevel("Title");
	}

	public void OnGUI()
	{
		if (!debug) return;
		foreach (KeyValuePair<string, Dictionary<string, object>> group in DebugWatch.groups)
		{
			GUILayout.Label(group.Key);
			foreach (KeyValuePair<string, object> value in group.Value)
				GUILayout.Label("  " + value.Key + ": " + Helpers.GenericToString(value.Value));
		}
	}
}
