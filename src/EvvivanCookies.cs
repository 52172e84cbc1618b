/*
 * Loads key-value settings into the static data table once per run and serves typed reads and
 * writes over it. On a web player the table comes from the page address's query string. On a
 * standalone player it comes from a config file beside the data folder, which is also checked
 * against a hash of its order fields. Set writes to the table and then either posts the value to
 * the server or saves it in PlayerPrefs. The getters read the table first and fall back to
 * PlayerPrefs outside the web player.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using UnityEngine;

[AddComponentMenu("Evvivan/Evvivan Cookies")]
[Serializable]
public class EvvivanCookies : MonoBehaviour
{
	public static Hashtable data = new Hashtable();
	public static bool dataOK = true;

	public void Awake()
	{
		// data is static, so later instances and scene loads skip reparsing.
		if (data.Count > 0) return;

		RuntimePlatform plat = Application.platform;
		
		if (plat == RuntimePlatform.OSXWebPlayer) HandleWeb();
		else if (plat == RuntimePlatform.WindowsWebPlayer) HandleWeb();
		else if (plat == RuntimePlatform.WindowsPlayer) HandleStandalone();
		else if (plat == RuntimePlatform.OSXPlayer) HandleStandalone();
	}

	private void Parse(string input)
	{
		string decrypt;
		string[] pieces;

		try
		{
			// Input is Base64 of UTF-8 text. Entries are split on character 29, and each entry on
			// character 30 into a key and a value; entries without exactly one separator are
			// skipped. Bad Base64 throws before any entry is stored and is only logged.
			decrypt = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(input));
			pieces = decrypt.Split(System.Convert.ToChar(29));
			
			foreach (String piece in pieces)
			{
				string[] tmp = piece.Split(System.Convert.ToChar(30));
				if (tmp.Length == 2) data[tmp[0]] = tmp[1];
			}
		}
		catch(Exception e)
		{
			Debug.LogWarning("EvvivanCookies failed to parse data: " + e);
		}
	}

	private void HandleWeb()
	{
		string[] pieces = Application.absoluteURL.Split("?"[0]);
		if (pieces.Length == 2) Parse(WWW.UnEscapeURL(pieces[1]));
	}

	private void HandleStandalone()
	{
		// Stays false unless the order check below passes.
		dataOK = false;
		string path = string.Empty;
		if (Application.platform == RuntimePlatform.WindowsPlayer) path = Application.dataPath + "\\config.evvivan";
		if (Application.platform == RuntimePlatform.OSXPlayer) path = Application.dataPath + "/Data/config.evvivan";
		if (Application.platform == RuntimePlatform.OSXEditor) path = Application.dataPath + "/Build Structure/Autobuild/config.evvivan";

		StreamReader sr = new StreamReader(path);
		string input = sr.ReadToEnd();
		sr.Close();

		input = input.Trim();

		Parse(WWW.UnEscapeURL(input));

		if (data.Contains("orderHash") && data.Contains("orderName") && data.Contains("orderEmail") && data.Contains("orderID"))
		{
			string test = string.Empty + data["orderHash"] + data["orderName"] + data["orderEmail"] + data["orderID"];
			// dataOK turns true only when orderTime equals the MD5 of the four order fields,
			// joined in this order, with a fixed suffix.
			string time = Helpers.Md5Sum(test + "SALT_PLACEHOLDER");
			if (data.Contains("orderTime") && (string)data["orderTime"] == time) dataOK = true;
		}

		// On the first run with no stored hash, the order hash becomes the player hash and is kept
		// in PlayerPrefs for later runs.
		if (PlayerPrefs.GetString("hash", "NOTSET") == "NOTSET")
		{
			data["hash"] = data["orderHash"];
			PlayerPrefs.SetString("hash", (string)data["orderHash"]);
		}
	}

	public static void Set(string key, object value)
	{
		string r = Helpers.GenericToString(value);
		data[key] = r;
		// Every type is stored in data as text, but outside the web player only float, int and
		// string reach PlayerPrefs.
		if (Evvivan.instance.isWebPlayer)
		{
			EvvivanForm form = Evvivan.GetForm();
			form.AddField("key", key);
			form.AddField("value", r);
			form.Submit("set_option");
		}
		else
		{
			Type kind = value.GetType();
			if (kind == typeof(float)) PlayerPrefs.SetFloat(key, (float)value);
			else if (kind == typeof(int)) PlayerPrefs.SetInt(key, (int)value);
			else if (kind == typeof(string)) PlayerPrefs.SetString(key, (string)value);
			else Debug.LogWarning("EvvivanCookies.Set() can't handle type: " + value.GetType().ToString());
		}
	}

	public static string GetString(string key)
	{
		string s = string.Empty;
		// On a web player a missing key gives an empty string; elsewhere a key absent from data
		// falls back to PlayerPrefs, so values in data take priority.
		if (Evvivan.instance.isWebPlayer)
		{
			if (!data.Contains(key))
			{
				if (Application.isEditor) Debug.LogWarning("EvvivanCookies key not found: " + key);
				return string.Empty;
			}
			s = (string)data[key];
		}
		else if (data.Contains(key)) s = (string)data[key];
		else s = PlayerPrefs.GetString(key);
		return s;
	}
	
	public static int GetInt(string key)
	{
		int s = 0;
		if (Evvivan.instance.isWebPlayer)
		{
			if (!data.Contains(key))
			{
				if (Application.isEditor) Debug.LogWarning("EvvivanCookies key not found: " + key);
				return 0;
			}
			else
			{
				try
				{
					// A value that fails to parse is logged, and the result stays 0.
					s = int.Parse((string)data[key], CultureInfo.InvariantCulture);
				}
				catch(Exception)
				{
					Debug.LogWarning("Int parse error on: " + data[key]);
				}
			}
		}
		else if (data.Contains(key))
		{
			try
			{
				s = int.Parse((string)data[key], CultureInfo.InvariantCulture);
			}
			catch(Exception)
			{
				Debug.LogWarning("Int parse error on: " + data[key]);
			}
		}
		else s = PlayerPrefs.GetInt(key);
		return s;
	}
	
	public static float GetFloat(string key)
	{
		float s = 0;
		if (Evvivan.instance.isWebPlayer)
		{
			if (!data.Contains(key))
			{
				if (Application.isEditor) Debug.LogWarning("EvvivanCookies key not found: " + key);
				return 0;
			}
			else
			{
				try
				{
					s = float.Parse((string)data[key], CultureInfo.InvariantCulture);
				}
				catch(Exception)
				{
					Debug.LogWarning("Float parse error on: " + data[key]);
				}
			}
		}
		else if (data.Contains(key))
		{
			try
			{
				s = float.Parse((string)data[key], CultureInfo.InvariantCulture);
			}
			catch(Exception)
			{
				Debug.LogWarning("Float parse error on: " + data[key]);
			}
		}
		else s = PlayerPrefs.GetFloat(key);
		return s;
	}
}
