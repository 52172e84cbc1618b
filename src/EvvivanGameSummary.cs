/*
 * Shows a Game Over window with the game's total and each bonus event in ScoreKeeper.scoresGame,
 * plus its extra text when there is one; its button removes the window and loads Title.
 */
using System;
using System.Globalization;
using UnityEngine;

[AddComponentMenu("Evvivan/Evvivan Game Summary (Internal)")]
[Serializable]
public class EvvivanGameSummary : MonoBehaviour
{
	private static EvvivanGameSummary shown;

	public static void Show()
	{
		// Unity's null check is true again once the shown window is destroyed, so Show can open a
		// new one later.
		if (shown != null) return;
		shown = (EvvivanGameSummary)new GameObject("game summary").AddComponent(typeof(EvvivanGameSummary));
	}

	public void OnGUI()
	{
		GUI.matrix = Global.instance.guiMatrix;
		GUI.skin = Evvivan.instance.evvivanSkin;
		GUILayout.Window(GetInstanceID(), Helpers.RectCentered(400, 400), Window, "Game Over");
	}

	private void Window(int id)
	{
		ScoreKeeper keeper = ScoreKeeper.instance;
		// The #,0 format groups thousands: 25000 prints 25,000.
		GUILayout.Label("Score: " + keeper.scoresGame.total.ToString("#,0", CultureInfo.InvariantCulture));
		foreach (DataScoreEvent scored in keeper.scoresGame.scoreEvents)
		{
			if (scored.type != "bonus") continue;
			GUILayout.Label(keeper.GetDescription("bonus", scored.variant) + ": " + scored.points.ToString("#,0", CultureInfo.InvariantCulture));
			string extra = keeper.GetExtraText("bonus", scored.variant);
			if (!string.IsNullOrEmpty(extra)) GUILayout.Label(extra);
		}
		GUILayout.FlexibleSpace();
		if (GUILayout.Button("Back to Title"))
		{
			Destroy(gameObject);
			Application.LoadLevel("Title");
		}
	}
}
