using System;
using System.Collections.Generic;
using System.Linq;
using Portal;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from a clean engine; the game's static state that outlives a level is cleared as a new run would find it.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// One server serves every test; the random hash gives each test its own player, so counted
	/// requests never mix between tests.
	/// </summary>
	protected static readonly PortalServer portal = new PortalServer();
	protected readonly string hash = "player" + Guid.NewGuid().ToString("N").Substring(0, 8);
	protected readonly List<string> sounds = new List<string>();
	readonly Action<AudioSource> heard;

	protected GameTest()
	{
		Engine.Reset();
		// A fixed seed makes the game's random choices repeat on every run.
		UnityEngine.Random.seed = 1;
		EvvivanCookies.data.Clear();
		EvvivanCookies.dataOK = true;
		GameOver.timerFinished = GameOver.isGameOver = false;
		portal.AddPlayer(hash, "Pancho");
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Application.absoluteURL = portal.PageUrl(hash);
		heard = a => sounds.Add(a.clip.name);
		// The event is static, so Dispose must remove this handler, or later tests' sounds would
		// still land in this test's list.
		AudioSource.played += heard;
	}

	public void Dispose() { AudioSource.played -= heard; }

	// The persistent objects and the levels as the example makes them, logged in as this test's player.
	protected void StartGame(string level = null)
	{
		Levels.Register();
		Levels.BuildPersistent();
		Global.use.FlowLogin(false);
		Engine.Run(0.1f);
		if (level != null) { Engine.LoadLevel(level); Engine.Run(0.5f); }
	}

	protected static Transform Donkey { get { return global::Donkey.use.transform; } }

	/// <summary>
	/// Down in one frame and up in the next, so the game sees exactly one button-down.
	/// </summary>
	protected static void Press(string button)
	{
		Input.SetButton(button, true);
		Engine.Step();
		Input.SetButton(button, false);
		Engine.Step();
	}

	// Puts the donkey (as the spawner does at a reset) at a spot.
	protected static void Place(float x, float z)
	{
		Donkey.position = new Vector3(x, 0, z);
		Engine.Run(0.3f);
	}

	protected static T Find<T>(string name = null) where T : Component
	{
		// First throws when nothing matches, so a missing object fails the test at once.
		return Engine.Live<T>().First(c => name == null || c.name == name);
	}

	protected int Requests(string action)
	{
		lock (portal.requests) return portal.requests.Count(r => r.Key == action && r.Value.GetValueOrDefault("hash") == hash);
	}
}
