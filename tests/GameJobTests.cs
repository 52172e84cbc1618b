/*
 * Drives the donkey in the game level by setting input axes and buttons, advancing simulated time
 * with Engine.Run or Engine.Step, and checking the game's own results: positions, the camera,
 * destroyed objects, score events, records and the sounds heard. The base constructor resets the
 * engine and the game's lasting static state, and this constructor then starts the game level for
 * each test. Place moves the donkey to a floor spot and lets 0.3 s pass, so triggers at that spot
 * fire before the next input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The donkey's jobs in the example's game level: input through the stand-in, the game's own result checked.
public class GameJobTests : GameTest
{
	public GameJobTests()
	{
		// C# runs the base constructor first, so each test enters the game level from a freshly
		// reset engine.
		StartGame(Levels.game);
	}

	static List<DataScoreEvent> Scored(string type)
	{
		// Filters the session's score events by type and keeps their order; Break uses Single, so
		// a second destroy event would fail it.
		return ScoreKeeper.instance.scoresGame.scoreEvents.Cast<DataScoreEvent>().Where(e => e.type == type).ToList();
	}

	[Fact]
	public void Move()
	{
		// Both baselines are read before any input, so the distances below are measured from where
		// the level put the donkey and camera.
		Vector3 start = Donkey.position, cam = GameLevel.mainCamera.transform.position;
		Input.SetAxis("Vertical", 1);
		Engine.Run(1f);
		// An axis stays set until it is cleared, so each move is reset to 0 to keep it from
		// carrying into the next phase.
		Input.SetAxis("Vertical", 0);
		Assert.True(Donkey.position.z > start.z + 2, "forward: " + Donkey.position);
		Assert.True(GameLevel.mainCamera.transform.position.z > cam.z + 1, "camera follows: " + GameLevel.mainCamera.transform.position);
		Engine.Run(0.5f);
		Input.SetAxis("Horizontal", 1);
		Engine.Run(1f);
		Input.SetAxis("Horizontal", 0);
		Assert.True(Donkey.position.x > start.x + 0.5f, "right: " + Donkey.position);
		float ground = Donkey.position.y;
		// Press holds the button for one step and releases it the next, so this is one jump; 0.3 s
		// later the donkey must be more than 1 above its ground height.
		Press("Jump");
		Engine.Run(0.3f);
		Assert.True(Donkey.position.y > ground + 1, "jump: " + Donkey.position);
		// after a recentre the camera still frames to the side the donkey steers
		Engine.Run(2.5f);
		Press("Center Cam");
		Engine.Run(1f);
		Input.SetAxis("Horizontal", 1);
		Engine.Run(0.5f);
		Input.SetAxis("Horizontal", 0);
		// WorldToViewportPoint maps across the view from 0 to 1, with 0.5 the centre, so a gap
		// over 0.03 means the camera frames the donkey off centre.
		float x = GameLevel.mainCamera.WorldToViewportPoint(Donkey.position).x;
		Assert.True(Mathf.Abs(x - 0.5f) > 0.03f, "framed off centre: " + x);
	}

	[Fact]
	public void Kick()
	{
		Vector3 ball = GameLevel.ball.transform.position;
		Place(2.7f, 0.3f);
		Press("Kick");
		Engine.Run(0.5f);
		Assert.True(GameLevel.ball.transform.position.z > ball.z + 1, "ball: " + GameLevel.ball.transform.position);
		Assert.Contains("thwack", sounds);
		// A destroyed engine object compares equal to null, which the last assert relies on after
		// the second kick.
		GameObject fence = GameLevel.fences[1];
		Place(-3, 4);
		Press("Kick");
		Engine.Run(0.5f);
		// The first kick only damages the fence; it takes two to break it.
		Assert.True(fence != null, "one kick leaves the fence standing");
		Press("Kick");
		Engine.Run(0.5f);
		Assert.True(fence == null, "the second kick breaks it");
	}

	[Fact]
	public void Break()
	{
		// Records are lasting totals, so the count is read first and exactly one more is expected.
		float crates = RecordKeeper.instance.GetValue("Total Crates Destroyed");
		Place(0, 7);
		Press("Kick");
		Engine.Run(1.5f);
		Assert.True(GameLevel.crate == null, "crate broken");
		DataScoreEvent e = Scored("destroy").Single();
		Assert.Equal("crate", e.variant);
		Assert.Equal(crates + 1, RecordKeeper.instance.GetValue("Total Crates Destroyed"));
		// Food thrown from the crate is picked out from the other collectables by having a parent
		// transform; three such pieces must land past z 10 and lower than 1.2.
		Collectable[] food = Engine.Live<Collectable>().Where(c => c.transform.parent != null).ToArray();
		Assert.Equal(3, food.Length);
		Assert.All(food, c => Assert.True(c.transform.position.z > 10 && c.transform.position.y < 1.2f, "thrown onto the ground: " + c.transform.position));
		Assert.Contains("crateBreak", sounds);
	}

	[Fact]
	public void Collect()
	{
		// One second walking forward from the start reaches the level's first taco; the extra 0.2
		// s lets the pickup finish.
		float eaten = RecordKeeper.instance.GetValue("Total Tacos Eaten");
		Input.SetAxis("Vertical", 1);
		Engine.Run(1f);
		Input.SetAxis("Vertical", 0);
		Engine.Run(0.2f);
		Assert.True(GameLevel.tacos[0] == null, "the taco is gone");
		DataScoreEvent e = Scored("collect").First();
		Assert.Equal("taco", e.variant);
		// A lone taco scores the base 100, before any combo magnification.
		Assert.Equal(100, e.points);
		Assert.True(RecordKeeper.instance.GetValue("Total Tacos Eaten") > eaten);
		Assert.Contains("chomp", sounds);
	}

	[Fact]
	public void TimeTravel()
	{
		Input.SetAxis("Vertical", 1);
		Engine.Run(1f);
		Input.SetAxis("Vertical", 0);
		Assert.True(GameLevel.tacos[0] == null);
		Press("Reset");
		Engine.Run(0.2f);
		// This checks that the warp clip is still playing 0.2 s after the press, not only that it
		// started.
		Assert.Contains(Engine.Live<AudioSource>(), a => a.clip.name == "resetWarp" && a.isPlaying);
		Engine.Run(0.3f);
		Assert.Single(Engine.Live<PlaybackPlayer>());
		Vector3 spawn = GameLevel.spawnPoints[0].transform.position;
		Assert.True(Vector3.Distance(Donkey.position, spawn) < 1.5f, "back at the spawn point: " + Donkey.position);
		// The eaten taco is live again at its place (0, 0.6, 3).
		Assert.Contains(Engine.Live<Collectable>(), c => Vector3.Distance(c.transform.position, new Vector3(0, 0.6f, 3)) < 0.1f);
	}

	[Fact]
	public void SpawnPoints()
	{
		SpawnPoint first = GameLevel.spawnPoints[0], second = GameLevel.spawnPoints[1];
		// From (6, 12), walking forward half a second activates the second spawn point, whose beam
		// tint turns active while the first turns inactive.
		Place(6, 12);
		Input.SetAxis("Vertical", 1);
		Engine.Run(0.5f);
		Input.SetAxis("Vertical", 0);
		Engine.Run(0.2f);
		Assert.Equal(second.colorActive, second.lightBeam.material.GetColor("_TintColor"));
		Assert.Equal(first.colorInactive, first.lightBeam.material.GetColor("_TintColor"));
		Assert.Contains("changeSpawnPoint", sounds);
		Press("Reset");
		Engine.Run(0.5f);
		Assert.True(Vector3.Distance(Donkey.position, second.transform.position) < 1.5f, "reset to the new spawn point: " + Donkey.position);
	}

	[Fact]
	public void Switches()
	{
		Vector3 closed = GameLevel.door.transform.position;
		// Walking from (-5, 2.5) onto the switch opens the door; 2 s later it rests exactly 3
		// above its closed position and the readout shows 1/1.
		Place(-5, 2.5f);
		Input.SetAxis("Vertical", 1);
		Engine.Run(0.4f);
		Input.SetAxis("Vertical", 0);
		Engine.Run(2f);
		Assert.True(Vector3.Distance(closed + new Vector3(0, 3, 0), GameLevel.door.transform.position) < 0.01f, "opened by its offset: " + GameLevel.door.transform.position);
		Assert.Equal("1/1", GameLevel.readout.GetComponent<TextMesh>().text);
		// a button for two: the donkey alone (its shadow's trigger is no donkey) is not enough; it and, after a time travel, its replay are
		Find<SwitchTriggerEnter>().donkeysToTrigger = 2;
		Place(-11, 4);
		Engine.Run(0.5f);
		Assert.True(Vector3.Distance(closed + new Vector3(0, 3, 0), GameLevel.door.transform.position) < 0.01f, "still open: " + GameLevel.door.transform.position);
		Press("Reset");
		// Find right after the Reset picks up the new replay; the loop steps at most 600 frames
		// until it stands within 0.5 of the button, then the live donkey joins it.
		Transform replay = Find<PlaybackPlayer>().transform;
		for (int i = 0; i < 600 && Vector3.Distance(replay.position, new Vector3(-11, 0, 4)) > 0.5f; i++) Engine.Step();
		Place(-11, 4);
		Engine.Run(2f);
		Assert.True(Vector3.Distance(closed, GameLevel.door.transform.position) < 0.01f, "closed again: " + GameLevel.door.transform.position);
	}

	[Fact]
	public void Cannon()
	{
		// Within 0.5 s at (8, 2) the controls report a launch and the scream plays; 4.5 s later
		// the donkey must be down and short of z 55.
		Place(8, 2);
		Engine.Run(0.5f);
		Assert.True(global::Donkey.use.controls.isLaunched, "launched");
		Assert.True(Donkey.position.y > 2, "thrown up: " + Donkey.position);
		Assert.Contains("donkeyScream", sounds);
		Engine.Run(4.5f);
		Assert.True(Donkey.position.y < 0.1f && Donkey.position.z < 55, "landed inside the walls: " + Donkey.position);
	}
}
