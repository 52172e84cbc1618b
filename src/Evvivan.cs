/*
 * Keeps a single persistent component that works out the portal host, builds the common request
 * form and starts the per-game server log. Awake keeps the first instance and sets baseURL by
 * editor or build, or on a web player from the page's own host, then derives backURL from it.
 * GetForm, which other classes call for each request, reads versionID, gameID, profile and
 * gameLogID from that instance, so Awake must have run and profile must be set first. NewGame runs
 * on a MessageNewGame and stores the returned log ID, which later forms send.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Evvivan/Evvivan Main")]
[Serializable]
public class Evvivan : MonoBehaviour
{
	public static string baseURL;
	public static string backURL;
	public int gameID = 1;
	public int versionID = 100;
	public string gameSlug = "some-game";
	[HideInInspector] public int gameLogID = 0;

	public EvvivanProfile profile;
	[HideInInspector] public bool isWebPlayer;
	[HideInInspector] public bool disabled = false;

	public GUISkin evvivanSkin;
	public EvvivanPopup popup;
	public static bool encrypt = true;

	public static Evvivan instance;
	public static Evvivan use;

	public void Awake()
	{
		// A second copy, such as one from reloading a scene that holds this object, destroys
		// itself so the statics keep pointing at the first.
		if (instance != null) Destroy(gameObject);
		else
		{
			instance = this;
			use = this;
			// Detaching comes first because DontDestroyOnLoad applies only to root objects.
			transform.parent = null;
			DontDestroyOnLoad(gameObject);

			isWebPlayer = Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer;

			if (Application.isEditor) baseURL = "http://gameportal-dev.example/";
			else baseURL = "http://gameportal.example/";

			if (isWebPlayer)
			{
				try
				{
					string[] pieces = Application.absoluteURL.Split(new[] { "/"[0] });
					if (pieces.Length > 2)
					{
						if (pieces[2] == "cdn.gameportal.example") pieces[2] = "gameportal.example";
						baseURL = "http://" + pieces[2] + "/";
					}
				}
				catch(Exception)
				{
					Debug.LogWarning("Unable to determine host.");
				}
			}

			// Built after any host override, so both URLs share the same host.
			backURL = baseURL + "__game/";
		}
	}

	public void Start()
	{
		if (Messenger.instance) Messenger.instance.Listen("game", this);
	}
	
	public static EvvivanForm GetForm()
	{
		EvvivanForm form = new EvvivanForm(1);
		form.AddField("versionid", string.Empty + instance.versionID);
		form.AddField("gameid", string.Empty + instance.gameID);
		// Random.Range with int bounds excludes the maximum, so the key lies in 0 to 49999.
		form.AddField("key", string.Empty + UnityEngine.Random.Range(0, 50000));
		form.AddField("hash", instance.profile.hash);
		form.AddField("gamelogid", instance.gameLogID);
		form.AddField("gameversion", Global.use.gameVersion);
		form.AddField("assetserverversion", Global.use.assetServerVersion);
		return form;
	}

	public static string GetBackURL(string url)
	{
		return backURL + url;
	}

	public static string GetBaseURL(string url)
	{
		return baseURL + url;
	}

	/// <summary>
	/// Calls a page-side JavaScript function of this name, so only a page hosting the web player
	/// can receive it.
	/// </summary>
	public static void TrackPageview(string href, string name)
	{
		Application.ExternalCall("EvvivanTrackPageview", href, name);
	}

	public IEnumerator NewGame()
	{
		if (!Global.use.isSandbox)
		{
			profile.AddToInt("_games_played", 1);
			profile.AddToInt("_games_played_sameversion", 1);

			EvvivanForm form = GetForm();
			yield return form.Submit("player_game_begin");

			// On failure gameLogID becomes -1, and later forms send that value.
			if (form.OK())
			{
				// The reply is read by line: 1 is the log ID, 2 the type slug and 3 the display
				// name.
				gameLogID = form.GetLineAsInt(1);
				var typeSlug = form.GetLine(2);
				var name = form.GetLine(3);
				TrackPageview("/log/play/" + typeSlug, "Played " + name);
			}
			else gameLogID = -1;

			yield return null;
		}
	}
	
	public void SaveProfile()
	{
		new MessageEvvivanSaveProfile(profile);

		string data = string.Empty;
		foreach (DictionaryEntry entry in profile.gameData)
		{
			// Each entry becomes key{|}value{*} with the trailing marker kept, so keys a=1 and b=2
			// give a{|}1{*}b{|}2{*} in whatever order the Hashtable yields.
			data += entry.Key + "{|}" + entry.Value + "{*}";
		}

		EvvivanForm form = GetForm();
		form.AddField("data", data);

		if (RecordKeeper.instance)
		{
			form.AddField("bestrecords", RecordKeeper.instance.SerializeRecords(EnumRecordScope.Global));
		}

		form.Submit("player_set_gamedata");
	}
	
	public void SaveProfileWithoutYield()
	{
		SaveProfile();
	}
	
	public EvvivanPopup ShowPopup(string header, string body, string buttonText)
	{
		EvvivanPopup p = (EvvivanPopup)Instantiate(popup);
		p.header = header;
		p.body = body;
		p.buttonText = buttonText;
		return p;
	}
	
	public static string TextFlip(string str)
	{
		if (str == null) return string.Empty;
		
		string @out = string.Empty;
		
		for (int i = 0; i < str.Length; i++)
		{
			if (Convert.ToInt32(str[i]) < 32 || Convert.ToInt32(str[i]) > 126)
			{
				@out += str[i];
				continue;
			}
			
			// Printable ASCII 32 to 126 is mirrored to 158 minus the code, so space and tilde swap
			// and 'A' (65) becomes ']' (93); applying it twice restores the text, and other
			// characters pass through unchanged.
			@out += Convert.ToChar(94 - (Convert.ToInt32(str[i]) - 32) + 32);
		}
		return @out;
	}
	
	public static string TextRead(string str)
	{
		// Because TextFlip is its own inverse, reading undoes the flip whenever encrypt is set.
		if (encrypt) return TextFlip(str);
		else return str;
	}
	
	public void ErrorGeneric(string error)
	{
		Debug.Log("web error: " + error);
	}
	
	/// <summary>
	/// Run as a coroutine because NewGame waits on the server reply.
	/// </summary>
	public void _NewGame(MessageNewGame msg)
	{
		StartCoroutine(NewGame());
	}
}
