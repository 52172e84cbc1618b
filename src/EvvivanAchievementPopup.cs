/*
 * Shows one achievement toast that fades in, holds, fades out and then destroys itself. Each popup
 * takes the shared count from EvvivanAchievements as its slot. The slot both delays its start and
 * stacks it higher on screen, and OnDisable gives the slot back.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Evvivan/Evvivan Achievement Popup (Internal)")]
[Serializable]
public class EvvivanAchievementPopup : MonoBehaviour
{
	public Texture2D texture;
	public string achievement;
	public string description;
	public int points;

	float alpha = 0;
	float offset = 0;

	public IEnumerator Start()
	{
		offset = EvvivanAchievements.instance.count;
		EvvivanAchievements.instance.count++;

		// Slot n waits n/3 seconds; fading at 2 per second takes half a second each way around the
		// 3 second hold.
		yield return Global.instance.StartCoroutine(Global.instance.WaitForRealSeconds(offset / 3));

		while (alpha < 1)
		{
			alpha += 2 * Global.realDeltaTime;
			yield return null;
		}
		alpha = 1;

		yield return Global.instance.StartCoroutine(Global.instance.WaitForRealSeconds(3));

		while (alpha > 0)
		{
			alpha -= 2 * Global.realDeltaTime;
			yield return null;
		}

		Destroy(gameObject);

		yield return null;
	}

	public void OnGUI()
	{
		GUI.matrix = Global.instance.guiMatrix;
		GUI.skin = Evvivan.instance.evvivanSkin;
		Color c = GUI.color; c.a = alpha; GUI.color = c;

		// Each slot lifts the box 130 units, so slot 2 sits at y = 600 - 260 = 340.
		GUILayout.BeginArea(new Rect(250, 600 - offset * 130, 530, 140), "New Evvivan Achievement!", "achievement_window");
		GUILayout.BeginHorizontal();
			GUILayout.Label(texture);
			GUILayout.BeginVertical();
				GUILayout.Label(achievement + " (" + points + " points)", "achievement_name");
				GUILayout.Label(description, "achievement_description");
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Runs when Destroy disables the object, which frees the slot for later popups.
	/// </summary>
	public void OnDisable()
	{
		EvvivanAchievements.instance.count--;
	}
}
