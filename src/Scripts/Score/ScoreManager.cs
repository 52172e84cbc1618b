/*
 * Keeps one persistent instance that turns gameplay messages into points, per-run records,
 * lifetime records and achievement calls. Start caches the ScoreKeeper and RecordKeeper, builds a
 * points table from scoreAmounts and registers with Messenger for three channels. The underscore
 * handlers score each destroy and collect through ScoreEvent and count them in the records table.
 * OnLevelWasLoaded clears the per-level state. _TimeReset either starts a new attempt with one
 * more donkey or, once the timer has finished, saves the records, checks score thresholds and
 * awards bonuses.
 */
using Boo.Lang;
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ScoreManager : MonoBehaviour
{
	private ScoreKeeper scoreKeeper;
	private RecordKeeper recordKeeper;
	public  ScoreAmount[] scoreAmounts;
	/// <summary>
	/// Maps scoreType to amount; it is read with an int unboxing cast, so every destroyType and
	/// collectType used needs an entry.
	/// </summary>
	private Hashtable scoreAmountsLookup = new Hashtable();
	public  float scoreUniversalMultiply = 1;
	/// <summary>
	/// Per-run totals keyed by record name, each a boxed float; they reach the RecordKeeper only on
	/// a finished game's time reset.
	/// </summary>
	private Hashtable records = new Hashtable();
	public static ScoreManager use;


	private bool aTacoCollected = false;
	private bool aBurritoCollected = false;
	private bool aMilkshakeCollected = false;
	private bool somethingWasDestroyed = false;
	private bool somethingWasCollected = false;
	/// <summary>
	/// Distinct-ID lists, so counting the same pickup or launcher twice adds nothing; only a level
	/// load clears them.
	/// </summary>
	private System.Collections.ArrayList uniqueTacoIDsCollected = new System.Collections.ArrayList();
	private System.Collections.ArrayList uniqueMilkshakeIDsCollected = new System.Collections.ArrayList();
	private System.Collections.ArrayList uniqueLauncherIDsTriggered = new System.Collections.ArrayList();
	/// <summary>
	/// Attempts in the current level: starts at 1 and grows by one on each time reset before the
	/// timer finishes.
	/// </summary>
	private int numberDonkeys = 1;


	public void Awake()
	{
		// A second instance destroys itself, so only use keeps state.
		if (use)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(this);
		use = this;
	}
	public void OnLevelWasLoaded()
	{
		new MessageNewGame();

		uniqueTacoIDsCollected.Clear();
		uniqueMilkshakeIDsCollected.Clear();
		uniqueLauncherIDsTriggered.Clear();

		aTacoCollected = false;
		aBurritoCollected = false;
		aMilkshakeCollected = false;
		somethingWasDestroyed = false;
		somethingWasCollected = false;

		records.Clear();
		numberDonkeys = 1;
	}
	public IEnumerator Start()
	{
		// If either keeper is missing, Start stops before building the table or listening, so no
		// messages are scored.
		scoreKeeper = ScoreKeeper.instance;
		if (!scoreKeeper)
		{
			Debug.LogError("ScoreManager can't find the ScoreKeeper");
			yield break;
		}
		recordKeeper = RecordKeeper.instance;
		if (!recordKeeper)
		{
			Debug.LogError("ScoreManager can't find the RecordKeeper");
			yield break;
		}
		foreach (ScoreAmount scoreAmount in scoreAmounts)
		{
			// Hashtable.Add throws on a repeated scoreType, which also ends this coroutine before
			// the Listen calls.
			scoreAmountsLookup.Add(scoreAmount.scoreType, scoreAmount.amount);
		}
		Messenger.use.Listen("gameplay", this);
		Messenger.use.Listen("enemy", this);
		Messenger.use.Listen("time", this);
		scoreKeeper.manager = gameObject;
		yield return new WaitForSeconds(15);
		if (Global.use.build == EnumBuildTarget.EvvivanWeb)
		{
			EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(190));	
		}
	}

	public void _Destroy(MessageDestroy msg)
	{
		somethingWasDestroyed = true;
		// The destroyType picks both the points and the record; ScoreEvent applies the universal
		// multiplier.
		ScoreEvent("destroy", msg.destroyable.destroyType, (int)scoreAmountsLookup[msg.destroyable.destroyType], msg.destroyable.transform.position);
		switch (msg.destroyable.destroyType)
		{
			case "fence":
				AddToRecord("Most Fences Destroyed");
				recordKeeper.AddTo("Total Fences Destroyed");
				break;
			case "crate":
				AddToRecord("Most Crates Destroyed");
				recordKeeper.AddTo("Total Crates Destroyed");
				break;
			default:
				Debug.LogWarning("Unknown Destroyable Type! (" + msg.destroyable.destroyType + ")");
				break;
		}
		
		DataRecord destroyCrates = recordKeeper.Get("Total Crates Destroyed");
		DataRecord destroyFences = recordKeeper.Get("Total Fences Destroyed");
		// Checked on every destroy, so past a threshold each further destroy repeats the call; the
		// first test uses global totals, the second this game's totals.
		if (destroyCrates.GetGlobal() + destroyFences.GetGlobal() >= 1000)
		{
			EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(200));
		}
		if (destroyCrates.GetGame() + destroyFences.GetGame() >= 100)
		{
			EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(201));
		}
	}
	public void _Collect(MessageCollect msg)
	{
		somethingWasCollected = true;
		ScoreEvent("collect", msg.collectable.collectType, (int)scoreAmountsLookup[msg.collectable.collectType], msg.collectable.transform.position);
		switch (msg.collectable.collectType)
		{
			case "taco":
				AddToRecord("Most Tacos Collected");
				// AddTo returns the updated record, so the taco thresholds test the new totals.
				DataRecord totalTacos = recordKeeper.AddTo("Total Tacos Eaten");
				if (totalTacos.GetGlobal() >= 1000)
				{
					EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(195));
				}
				if (totalTacos.GetGame() >= 100)
				{
					EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(196));
				}
				aTacoCollected = true;
				// The same originalID collected again after a time reset in this level adds
				// nothing toward 20.
				if (!uniqueTacoIDsCollected.Contains(msg.collectable.originalID))
				{
					uniqueTacoIDsCollected.Add(msg.collectable.originalID);
					if (uniqueTacoIDsCollected.Count >= 20)
					{
						EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(197));
					}
				}
				break;
			case "milkshake":
				AddToRecord("Most Milkshakes Collected");
				recordKeeper.AddTo("Total Milkshakes Eaten");
				aMilkshakeCollected = true;
				if (!uniqueMilkshakeIDsCollected.Contains(msg.collectable.originalID))
				{
					uniqueMilkshakeIDsCollected.Add(msg.collectable.originalID);
					if (uniqueMilkshakeIDsCollected.Count >= 5)
					{
						EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(204));
					}
				}
				break;
			case "burrito":
				AddToRecord("Most Burritos Collected");
				recordKeeper.AddTo("Total Burritos Eaten");
				aBurritoCollected = true;
				break;
			default:
				Debug.LogWarning("Unknown Collectable Type! (" + msg.collectable.collectType + ")");
				break;
		}
		// The flags last for the whole level, so the three foods may come from different attempts.
		if (aTacoCollected && aBurritoCollected && aMilkshakeCollected)
		{
			EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(194));
		}
	}
	public void _TimeReset(MessageTimeReset msg)
	{
		// Only the reset after the timer finished ends the game; any other reset starts a new
		// attempt.
		if (GameOver.timerFinished)
		{
			foreach (DictionaryEntry de in records)
			{
				string recordType = (string)de.Key;
				float value = (float)de.Value;
				recordKeeper.Save(recordType, value);
			}
			if (scoreKeeper.scoresGame.total >= 500000)
			{
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(198));
			}
			// A million-point game also passes the 500000 check, so both calls happen; the profile
			// counter rises once per such game and triggers the further call at 10.
			if (scoreKeeper.scoresGame.total >= 1000000)
			{
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(199));
				int gamesOverMillionPoints = Evvivan.instance.profile.GetInt("gamesOverMillionPoints", 0);
				gamesOverMillionPoints += 1;
				Evvivan.instance.profile.SetInt("gamesOverMillionPoints", gamesOverMillionPoints);
				if (gamesOverMillionPoints >= 10)
				{
					EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(205));
				}
			}
			if (scoreKeeper.scoresGame.total >= 400000 && numberDonkeys <= 10)
			{
				EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(206));
			}
			// Runs after the Save loop, so the records it reads back include this run.
			CalculateBonuses();
			EvvivanGameSummary.Show();
		}
		else
		{
			// A mid-game reset discards this attempt's score and records and counts one more
			// donkey.
			scoreKeeper.NewGame();
			ResetRecords();
			recordKeeper.AddTo("Total Time Resets");
			numberDonkeys += 1;
		}
	}
	public void _Trigger(MessageTrigger msg)
	{
		if (msg.trigger.triggerType == EnumTriggerTypes.Cannon)
		{
			// Cannons count once per instance ID, both here and for the 3-launcher bonus.
			if (!uniqueLauncherIDsTriggered.Contains(msg.trigger.GetInstanceID()))
			{
				uniqueLauncherIDsTriggered.Add(msg.trigger.GetInstanceID());
				if (uniqueLauncherIDsTriggered.Count >= 5)
				{
					EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(203));
				}
			}
		}
		if (msg.trigger.triggerType == EnumTriggerTypes.Bridge)
		{
			EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(208));
		}
	}

	public void ResetRecords()
	{
		records = new Hashtable();
	}
	public void AddToRecord(string recordType, float value)
	{
		// A Hashtable indexer gives null for a missing key, so the key is seeded with 0f first;
		// two calls with 1 give 1, then 2.
		if (records[recordType] == null)
		{
			records.Add(recordType, 0f);
		}

		float record = (float)records[recordType];
		records[recordType] = record + value;
	}
	public void AddToRecord(string recordType)
	{
		AddToRecord(recordType, 1f);
	}
	public void Score_ComboDone(ScoreCombo combo)
	{
		// Only destroy and collect combos are recorded; any other type still gets the message.
		switch (combo.type)
		{
			case "destroy":
				recordKeeper.Save("Best Destroy Combo", combo.currentCombo);
				break;
			case "collect":
				recordKeeper.Save("Best Collect Combo", combo.currentCombo);
				if (combo.currentCombo >= 30)
				{
					EvvivanAchievements.instance.StartCoroutine(EvvivanAchievements.instance.Did(210));	
				}
				break;
		}
		new MessageComboDone(combo);
	}

	private DataScoreEvent ScoreEvent(string type, string variant, int points, Vector3 position)
	{
		// The int cast drops the fraction: 75 points with multiplier 1.5 gives 112.
		points = (int)(points * scoreUniversalMultiply);
		return scoreKeeper.ScoreEvent(type, variant, points, position);
	}

	private void CalculateBonuses()
	{
		// Thresholds are inclusive and stack: 20 crates award both naughty and cratesbane, and a
		// collect combo of 40 awards both valuemeal and supersized.
		if (recordKeeper.GetValue("Most Crates Destroyed") >= 10)
		{
			ScoreKeeper.instance.Bonus("naughty");
		}
		if (recordKeeper.GetValue("Most Crates Destroyed") >= 20)
		{
			ScoreKeeper.instance.Bonus("cratesbane");
		}
		if (recordKeeper.GetValue("Best Collect Combo") >= 30)
		{
			ScoreKeeper.instance.Bonus("valuemeal");
		}
		if (recordKeeper.GetValue("Best Collect Combo") >= 40)
		{
			ScoreKeeper.instance.Bonus("supersized");
		}
		if (recordKeeper.GetValue("Best Collect Combo") >= 20 && recordKeeper.GetValue("Best Destroy Combo") >= 20)
		{
			ScoreKeeper.instance.Bonus("extremevalue");
		}
		// Allows the time limit divided by autoResetTimer, plus one; timeLimit 120 and
		// autoResetTimer 30 allow up to 5 donkeys.
		if (numberDonkeys <= ((Timer.use.timeLimit / PlaybackManager.use.autoResetTimer) + 1))
		{
			ScoreKeeper.instance.Bonus("simplicity");
		}
		if (numberDonkeys >= 30)
		{
			ScoreKeeper.instance.Bonus("multiplicity");
		}
		if (uniqueLauncherIDsTriggered.Count >= 3)
		{
			ScoreKeeper.instance.Bonus("around");
		}
		// Below 20 the bonus is 1000 points per unit of height, and from 20 it is 2000: 15 gives
		// 15000 and 25 gives 50000.
		if (Donkey.use.highestPoint < 20)
		{
			ScoreKeeper.instance.Bonus("highest", (int)(1000 * Donkey.use.highestPoint));
		}
		else
		{
			ScoreKeeper.instance.Bonus("highest", (int)(2000 * Donkey.use.highestPoint));
		}
		// These flags cover the whole level, not just the last attempt.
		if (!somethingWasDestroyed)
		{
			ScoreKeeper.instance.Bonus("pacifist");
		}
		if (!somethingWasCollected)
		{
			ScoreKeeper.instance.Bonus("donkerexia");
		}
	}
}
