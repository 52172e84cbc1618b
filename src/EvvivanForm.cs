/*
 * Posts a form to Evvivan.GetBackURL(action) and reads the reply as lines, where OK on the first
 * line means success. GetLines reads the stored request on every call. With no request or an error
 * it yields no lines, so OK is false, GetLine gives an empty string and GetLineAsInt gives 0.
 */
using System;
using System.Globalization;
using UnityEngine;

public class EvvivanForm
{
	private WWWForm form = new WWWForm();
	private WWW www;

	public EvvivanForm(int version)
	{
	}

	public void AddField(string field, string value)
	{
		form.AddField(field, value ?? string.Empty);
	}

	public void AddField(string field, int value)
	{
		form.AddField(field, value.ToString(CultureInfo.InvariantCulture));
	}

	public WWW Submit(string action)
	{
		www = new WWW(Evvivan.GetBackURL(action), form);
		return www;
	}

	public string[] GetLines()
	{
		if (www == null || www.error != null) return new string[0];
		return Evvivan.TextRead(www.text).Replace("\r", string.Empty).Split('\n');
	}

	public bool OK()
	{
		string[] lines = GetLines();
		return lines.Length > 0 && lines[0] == "OK";
	}

	public string GetLine(int i)
	{
		string[] lines = GetLines();
		return i < lines.Length ? lines[i] : string.Empty;
	}

	public int GetLineAsInt(int i)
	{
		int value;
		int.TryParse(GetLine(i), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		return value;
	}
}
