/*
 * Keeps named quality settings. currentSetting falls back to the first one, and SetQualitySetting
 * picks one by exact name and then announces it on the quality channel.
 */
using System;
using UnityEngine;

[Serializable]
public class QualitySetting
{
	public string name = string.Empty;
	public int qualityLevelIndex = 0;
	public GraphicsTestResults testResults = GraphicsTestResults.PassedAll;
}

[Serializable]
public class QualityManager : MonoBehaviour
{
	public QualitySetting[] qualitySettings = new QualitySetting[0];
	private QualitySetting current;

	public static QualityManager instance;

	public QualitySetting currentSetting
	{
		get
		{
			// With no settings this is null.
			if (current == null && qualitySettings.Length > 0) current = qualitySettings[0];
			return current;
		}
	}

	public void Awake()
	{
		instance = this;
	}

	public void SetQualitySetting(string name)
	{
		foreach (QualitySetting setting in qualitySettings)
		{
			// An unknown name keeps the current setting, yet the message is still posted; with
			// duplicate names the last one wins.
			if (setting.name == name) current = setting;
		}
		new MessageQualityUpdated();
	}
}
