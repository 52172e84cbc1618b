/*
 * Tests for scoring, records, the portal client and playback. Every test builds scene objects
 * inside Engine.Build, advances frames with Engine.Step or Engine.Run, and then checks the
 * resulting state. Engine, portal and hash come from the GameTest base. The scoring tests share
 * Keeper and the portal tests share MakeEvvivan.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class ScoringRules : GameTest
{
	/// <summary>
	/// Builds a ScoreKeeper with two combos whose settings match, so one test can compare same-type
	/// magnification with cross-type magnification. The keeper is captured through the closure
	/// because Build runs the lambda.
	/// </summary>
	static ScoreKeeper Keeper()
	{
		ScoreKeeper keeper = null;
		Engine.Build(() =>
		{
			new GameObject("Global").AddComponent<Global>();
			new GameObject("Messenger").AddComponent<Messenger>();
			keeper = new GameObject("ScoreKeeper").AddComponent<ScoreKeeper>();
			keeper.combos = new[] {
				new ScoreCombo { type = "collect", magnifierSame = 0.1f, magnifierToOthers = 0.05f, magnifierFromOthers = 1 },
				new ScoreCombo { type = "destroy", magnifierSame = 0.1f, magnifierToOthers = 0.05f, magnifierFromOthers = 1 } };
		});
		return keeper;
	}

	[Fact]
	public void ComboMagnifiersNormalisingAndCap()
	{
		ScoreKeeper keeper = Keeper();
		Assert.Equal(1000, keeper.ScoreEvent("collect", "taco", 1000).points);
		// The second collect lands inside the running combo and earns 10% more, which matches
		// magnifierSame of 0.1.
		Assert.Equal(1100, keeper.ScoreEvent("collect", "taco", 1000).points);
		// a running "collect" combo of 2 magnifies the first "destroy": 1 + 2 * 0.05
		Assert.Equal(1100, keeper.ScoreEvent("destroy", "crate", 1000).points);
		// points are rounded down to the normalize step (50), and past 18000 only a fifth more counts
		keeper.combos[0].Reset();
		keeper.combos[1].Reset();
		// 1049 rounds down to 1000 at the 50 step.
		Assert.Equal(1000, keeper.ScoreEvent("collect", "taco", 1049).points);
		// "bonus" has no combo entry, so only the cap applies: 18000 + (40000 - 18000) / 5 =
		// 22400.
		Assert.Equal(22400, keeper.ScoreEvent("bonus", "big", 40000).points);
		// The game total keeps the events scored before the resets, so Reset on a combo does not
		// clear scoresGame.
		Assert.Equal(1000 + 1100 + 1100 + 1000 + 22400, keeper.scoresGame.total);
	}

	[Fact]
	public void ComboEndsWhenItsTimeRunsOut()
	{
		ScoreKeeper keeper = Keeper();
		keeper.ScoreEvent("collect", "taco", 1000);
		keeper.ScoreEvent("collect", "taco", 1000);
		Assert.Equal(2, keeper.combos[0].currentCombo);
		// Half a second past timeMax, the combo has expired, and the next collect below scores the
		// base 1000 again.
		Engine.Run(keeper.combos[0].timeMax + 0.5f);
		Assert.Equal(0, keeper.combos[0].currentCombo);
		Assert.Equal(1000, keeper.ScoreEvent("collect", "taco", 1000).points);
	}
}

public class RecordRules : GameTest
{
	[Fact]
	public void ScopesClearOnNewGameAndLevelAndKeepTheBest()
	{
		RecordKeeper records = null;
		Engine.Build(() =>
		{
			new GameObject("Messenger").AddComponent<Messenger>();
			records = new GameObject("RecordKeeper").AddComponent<RecordKeeper>();
		});
		Engine.Step();
		records.AddTo("Total Tacos Eaten");
		records.Save("Best Collect Combo", 7);
		// Saving 4 after 7 keeps the best value, 7, as the Global serialization below confirms.
		records.Save("Best Collect Combo", 4);
		new MessageNewLevel();
		Engine.Step();
		DataRecord tacos = records.AddTo("Total Tacos Eaten");
		// After the new level the level count restarts at 1, while the game and global counts
		// carry on to 2.
		Assert.Equal(new float[] { 1, 2, 2 }, new[] { tacos.level, tacos.GetGame(), tacos.GetGlobal() });
		new MessageNewGame();
		Engine.Step();
		records.AddTo("Total Tacos Eaten");
		// After the new game, GetValue reports the restarted count of 1.
		Assert.Equal(1, records.GetValue("Total Tacos Eaten"));
		// Global keeps all three tacos and the best combo. Level shows 0 for the combo because it
		// was cleared by the later resets.
		Assert.Equal("Total Tacos Eaten:3|Best Collect Combo:7", records.SerializeRecords(EnumRecordScope.Global));
		Assert.Equal("Total Tacos Eaten:1|Best Collect Combo:0", records.SerializeRecords(EnumRecordScope.Level));
	}
}

public class PortalClientRules : GameTest
{
	/// <summary>
	/// Evvivan and EvvivanCookies share one GameObject, next to Global and Messenger.
	/// </summary>
	static void MakeEvvivan()
	{
		Engine.Build(() =>
		{
			new GameObject("Global").AddComponent<Global>();
			new GameObject("Messenger").AddComponent<Messenger>();
			GameObject e = new GameObject("Evvivan");
			e.AddComponent<Evvivan>();
			e.AddComponent<EvvivanCookies>();
		});
	}

	[Fact]
	public void CookiesComeFromThePageUrlOnTheWeb()
	{
		// The option is set before the page URL is made, and the cookies are read from that URL
		// when the scene is built.
		portal.Get(hash).options["musicOff"] = "1";
		Application.absoluteURL = portal.PageUrl(hash);
		MakeEvvivan();
		Assert.Equal(hash, EvvivanCookies.GetString("hash"));
		Assert.Equal(1, EvvivanCookies.GetInt("musicOff"));
		Assert.Equal(string.Empty, EvvivanCookies.GetString("missing"));
	}

	[Fact]
	public void SetPostsAnOptionOnTheWebAndUsesPlayerPrefsElsewhere()
	{
		MakeEvvivan();
		Evvivan.use.profile.hash = hash;
		// On the web, Set reaches the portal's options after one Step and does not touch
		// PlayerPrefs.
		EvvivanCookies.Set("volume", 0.5f);
		Engine.Step();
		Assert.Equal("0.5", portal.Get(hash).options["volume"]);
		Assert.False(PlayerPrefs.HasKey("volume"));

		Evvivan.use.isWebPlayer = false;
		EvvivanCookies.Set("quality", 2);
		// With the cached entry removed, GetInt still returns 2, which matches the value written
		// to PlayerPrefs.
		EvvivanCookies.data.Remove("quality");
		Assert.Equal(2, PlayerPrefs.GetInt("quality"));
		Assert.Equal(2, EvvivanCookies.GetInt("quality"));
	}

	[Fact]
	public void StandaloneOrderFileWithAWrongOrderTimeLeavesTheLicenceClosed()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		// The config file holds Base64 text of separated key/value pairs. Its orderTime is not a
		// valid time, so fields still load and the hash is copied to PlayerPrefs, but dataOK stays
		// false.
		string data = "orderHash\u001eH1\u001dorderName\u001eAna\u001dorderEmail\u001ea@b.c\u001dorderID\u001e7\u001dorderTime\u001ewrong";
		File.WriteAllText(dir + "\\config.evvivan", System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(data)));
		Application.platform = RuntimePlatform.WindowsPlayer;
		Application.dataPath = dir;
		MakeEvvivan();
		Assert.False(EvvivanCookies.dataOK);
		Assert.Equal("Ana", EvvivanCookies.GetString("orderName"));
		Assert.Equal("H1", PlayerPrefs.GetString("hash"));
	}

	[Fact]
	public void FormReadsTheFlippedAnswerLineByLine()
	{
		MakeEvvivan();
		Evvivan.use.profile.hash = hash;
		// The separators in gameData come back unchanged as the last answer line.
		portal.Get(hash).gameData = "a{|}1{*}";
		EvvivanForm login = Evvivan.GetForm();
		WWW www = login.Submit("player_login");
		while (!www.isDone) System.Threading.Thread.Sleep(5);
		Assert.True(login.OK());
		// A successful login answer has six lines, starting with "OK".
		Assert.Equal(new[] { "OK", "Pancho", "0", "0", "", "a{|}1{*}" }, login.GetLines());
		Assert.Equal("Pancho", login.GetLine(1));

		EvvivanForm unknown = Evvivan.GetForm();
		www = unknown.Submit("no_such_action");
		while (!www.isDone) System.Threading.Thread.Sleep(5);
		// An unknown action makes OK() return false.
		Assert.False(unknown.OK());
	}

	[Fact]
	public void TextFlipMirrorsPrintableCharactersOnly()
	{
		// Each mapped pair shown sums to 158 (32 + 126, 75 + 83, 79 + 79), so applying the flip
		// twice restores the text. Newline is left as it is.
		Assert.Equal("OS", Evvivan.TextFlip("OK"));
		Assert.Equal("~ \n", Evvivan.TextFlip(" ~\n"));
		Assert.Equal("Pancho 42", Evvivan.TextFlip(Evvivan.TextFlip("Pancho 42")));
		Assert.Equal(string.Empty, Evvivan.TextFlip(null));
	}
}

public class PlaybackRules : GameTest
{
	[Fact]
	public void ReplayInterpolatesThePathAndPlaysActionsForwardAndReversed()
	{
		PlaybackManager manager = null;
		GameObject fence = null, post = null;
		Engine.Build(() =>
		{
			new GameObject("Messenger").AddComponent<Messenger>();
			manager = new GameObject("PlaybackManager").AddComponent<PlaybackManager>();
			fence = new GameObject("Fence");
			post = new GameObject("Post");
			post.transform.parent = fence.transform;
			fence.AddComponent<BreakableFenceHandler>();
			PlaybackPlayer player = fence.AddComponent<PlaybackPlayer>();
			// Two path points move the fence from x 0 to x 10 over one second, and a Break action
			// waits at time 2.
			player.playbackData = new PlaybackData(2);
			player.playbackData.transformData.Add(new TransformDataPoint(0, Vector3.zero, Quaternion.identity));
			player.playbackData.transformData.Add(new TransformDataPoint(1, new Vector3(10, 0, 0), Quaternion.identity));
			player.playbackData.actionData.Add(new ActionDataPoint(2, "Break", null));
		});
		manager.autoResetTimer = 100;
		manager.playbackState = EnumPlaybackStates.forward;
		Engine.Run(0.5f);
		// Halfway between the two points, x is about 5.
		Assert.InRange(fence.transform.position.x, 4.5f, 5.5f);
		Engine.Run(1f);
		// Past the last point, the position holds at x 10.
		Assert.Equal(10, fence.transform.position.x, 3);

		// The post is deactivated to stand for a broken fence. Playing in reverse from time 3
		// crosses the Break at 2, which reactivates it, and the fence object still exists.
		post.active = false;
		manager.playbackState = EnumPlaybackStates.reverse;
		manager.playbackTime = 3;
		Engine.Run(1f);
		Assert.True(post.active);
		Assert.True(fence);
	}
}
