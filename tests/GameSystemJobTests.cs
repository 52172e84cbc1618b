/*
 * Checks the game's wider systems through the same input-and-time loop: score and combo text, the
 * timer and the end of a game, hints, sandbox mode, raptors, sound and music, the compound
 * achievements, small components in a level built by hand, and older donkey controllers each in a
 * bare scene. Each test chooses its start: StartGame with a level, StartGame alone for the title,
 * or Engine.Build and Engine.RegisterLevel for scenes made here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's systems: most in the example's game level, the small parts and the older controllers in the smallest levels that hold them; then the end of a game.
public class GameSystemJobTests : GameTest
{
	/// <summary>
	/// The trailing 0.2 s without input lets pickups and triggers from the walk finish before the
	/// score is read.
	/// </summary>
	static void Walk(float seconds)
	{
		Input.SetAxis("Vertical", 1);
		Engine.Run(seconds);
		Input.SetAxis("Vertical", 0);
		Engine.Run(0.2f);
	}

	/// <summary>
	/// Returns the first live TextMesh with that name; First throws if there is none.
	/// </summary>
	static string Text(string name) { return Find<TextMesh>(name).text; }

	// Steps the frames and keeps every GUI text laid out meanwhile.
	static void Play(float seconds, HashSet<string> seen)
	{
		// An assert on GUI.shown sees a single moment, so the union over every 1/60 s step catches
		// hints that come and go.
		for (float t = 0; t < seconds; t += 1f / 60f) { Engine.Step(); seen.UnionWith(GUI.shown); }
	}

	[Fact]
	public void ScoreAndCombos()
	{
		StartGame(Levels.game);
		Assert.Equal("0", Text("Score"));
		// Ten taps of T, each held one step and released the next, come before the walk; the score
		// asserted afterwards is that of ten tacos in one combo.
		Place(1.3f, 0);
		for (int i = 0; i < 10; i++)
		{
			Input.SetKey(KeyCode.T, true);
			Engine.Step();
			Input.SetKey(KeyCode.T, false);
			Engine.Step();
		}
		Walk(0.8f);
		// ten tacos in one combo: 100 each, magnified by 1.1 .. 1.9 and normalised down to steps of 50
		Assert.Equal(1250, ScoreKeeper.instance.scoresGame.total);
		// Worked: the first taco gives 100; 110, 120, 130 and 140 round down to 100 and 150
		// through 190 to 150, so 100 + 4×100 + 5×150 = 1250, shown with a thousands separator.
		Assert.Equal("1,250", Text("Score"));
		Assert.Equal("x10", Text("ComboCollect"));
		Assert.Equal("10X Eat Combo", Text("ComboEat"));
		// After 5.5 s without eating, the combo ends: the counters reset, the eat line goes blank
		// and a one-off text event announces the finished combo.
		Engine.Run(5.5f);
		Assert.Equal("x0", Text("ComboCollect"));
		Assert.Equal(" ", Text("ComboEat"));
		Assert.Contains(Engine.Live<TextEvent>(), e => e.textMesh.text == "10x Eat Combo!");
		// Nothing has been destroyed, so the pacifist bonus still stands at 5000.
		Assert.Equal(5000, ScoreKeeper.instance.Bonus("pacifist").points);
	}

	/// <summary>
	/// Listens on the gameplay channel; the test expects its handler to run exactly once when the
	/// timer runs out.
	/// </summary>
	class TimerFinishedCount : MonoBehaviour
	{
		public int count;
		public void _TimerFinished(MessageTimerFinished msg) { count++; }
	}

	[Fact]
	public void TimerEndsTheGame()
	{
		StartGame(Levels.game);
		Transform needle = Find<Transform>("Needle");
		float needleStart = needle.position.x;
		// Starting 14 s before the limit and running 0.5 s leaves 13.5 s, shown as 0:13, so the
		// display drops the fraction rather than rounding.
		Timer.use.currentTime = Timer.use.timeLimit - 14;
		Engine.Run(0.5f);
		Assert.Equal("0:13", Text("TimerText"));
		Assert.Equal(0.9f, Find<Transform>("BarFill").localScale.y, 3);
		Assert.True(needle.position.x > needleStart, "the needle follows the playback time");
		TimerFinishedCount finished = new GameObject("Count").AddComponent<TimerFinishedCount>();
		Messenger.use.Listen("gameplay", finished);
		// Running past the limit shows 0:00 and delivers the finished message once, not once per
		// frame.
		Timer.use.currentTime = Timer.use.timeLimit - 0.2f;
		Engine.Run(0.5f);
		Assert.Equal("0:00", Text("TimerText"));
		Assert.Equal(1, finished.count);
		// Moving playback time to the auto-reset point brings the reset that ends the game; game
		// over posts game data to the portal exactly once.
		PlaybackManager.use.playbackTime = PlaybackManager.use.autoResetTimer;
		Engine.Run(0.5f);
		Assert.True(GameOver.isGameOver);
		Assert.Equal(1, Requests("player_set_gamedata"));
		// nothing broken, nothing eaten, one donkey: those bonuses are scored and listed
		Assert.Contains("Pacifist: 5,000", GUI.shown);
		Assert.Contains("Donkerexia: 5,000", GUI.shown);
		Assert.Contains("Simplicity: 10,000", GUI.shown);
		// The score line is built with the invariant culture's #,0 format, so thousands are
		// comma-separated whatever the machine's culture.
		Assert.Contains("Score: " + ScoreKeeper.instance.scoresGame.total.ToString("#,0", CultureInfo.InvariantCulture), GUI.shown);
	}

	[Fact]
	public void Hints()
	{
		StartGame(Levels.game);
		HashSet<string> seen = new HashSet<string>();
		// The first hint appears within a second; one mouse click and 1.2 s dismiss it.
		Play(1f, seen);
		Assert.Contains("Tacos!", GUI.shown);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		Engine.Run(1.2f);
		Assert.DoesNotContain("Tacos!", GUI.shown);
		// Over 21 more seconds the movement, kick and time travel hints show in turn; the last
		// stays up, and while it shows the game timer does not advance.
		Play(21f, seen);
		foreach (string hint in new[] { "Movement", "Kick", "Time Travel" }) Assert.Contains(hint, seen);
		Assert.Contains("Time Travel", GUI.shown);
		float time = Timer.use.currentTime;
		Engine.Run(2f);
		Assert.Equal(time, Timer.use.currentTime);
		// The follow-up hint has not shown yet.
		Assert.DoesNotContain("Time Travel Donkeys", seen);
		// held down a while, the button starts one fade-out, not one a frame
		Input.SetButton("Reset", true);
		for (int i = 0; i < 20; i++) Engine.Step();
		Input.SetButton("Reset", false);
		Assert.Contains("Time Travel", GUI.shown);
		Play(2.5f, seen);
		// Once the hint has faded, time runs at normal speed, the timer moves again and the
		// follow-up hint appears.
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Timer.use.currentTime > time);
		Assert.Contains("Time Travel Donkeys", GUI.shown);
	}

	// The flow starts inside a frame, as the title's menu item starts it from OnMouseDown.
	class SandboxClick : MonoBehaviour
	{
		/// <summary>
		/// The first Update starts the sandbox flow as a coroutine of the Global object and
		/// destroys this component, so the flow starts once.
		/// </summary>
		public void Update() { Global.use.StartCoroutine(Global.use.FlowSandbox()); Destroy(this); }
	}

	[Fact]
	public void Sandbox()
	{
		StartGame();
		// With StartGame given no level, the clicker is built in the title level.
		Engine.Build(() => new GameObject("Sandbox").AddComponent<SandboxClick>());
		Engine.Run(0.5f);
		Assert.Equal(Levels.game, Application.loadedLevelName);
		Assert.Contains("Sandbox Mode", GUI.shown);
		// The sandbox intro holds time at 0 until Begin is pressed.
		Assert.Equal(0f, Time.timeScale);
		GUI.Press("Begin");
		Engine.Run(1.5f);
		Assert.Equal(1f, Time.timeScale);
		HashSet<string> seen = new HashSet<string>();
		Play(2f, seen);
		// In sandbox the taco hint never shows, the timer text is hidden while the infinity mark
		// shows, and the clock stays at 0.
		Assert.DoesNotContain("Tacos!", seen);
		Assert.False(Find<TimerText>().renderer.enabled);
		Assert.True(Find<Renderer>("Infinity").enabled);
		Assert.Equal(0f, Timer.use.currentTime);
		// Eleven resets 0.2 s apart must leave ten replays, not eleven.
		for (int i = 0; i < 11; i++) { Press("Reset"); Engine.Run(0.2f); }
		Assert.Equal(10, Engine.Live<PlaybackPlayer>().Count());
		// Leaving the compound at (-20, 36) resets time here too, but sends no achievement
		// request.
		Place(-20, 36);
		Assert.True(Donkey.position.z < 5, "the compound's escape reset time: " + Donkey.position);
		Assert.Equal(0, Requests("player_achievement"));
	}

	[Fact]
	public void Raptors()
	{
		StartGame(Levels.game);
		// The level spawns two raptors between x 25 and 45 at height 1, each outside the camera's
		// 0 to 1 viewport width.
		RaptorController[] raptors = Engine.Live<RaptorController>().ToArray();
		Assert.Equal(2, raptors.Length);
		foreach (RaptorController r in raptors)
		{
			Assert.InRange(r.transform.position.x, 25f, 45f);
			Assert.Equal(1f, r.transform.position.y, 1);
			float x = GameLevel.mainCamera.WorldToViewportPoint(r.transform.position).x;
			Assert.False(x > 0 && x < 1, "spawned off screen");
		}
		RaptorController raptor = raptors[0];
		// With the raptor at x 46 beside the donkey at 44, the loop waits up to 60 frames for its
		// walk animation before the facing check.
		raptor.transform.position = new Vector3(46, 1, 0);
		Donkey.position = new Vector3(44, 0, 0);
		for (int i = 0; i < 60 && !raptor.animationRoot.IsPlaying("walk"); i++) Engine.Step();
		Vector3 away = (raptor.transform.position - Donkey.position).normalized;
		// A dot product above 0.95 puts forward within about 18 degrees of the direction away from
		// the donkey.
		Assert.True(Vector3.Dot(raptor.transform.forward, away) > 0.95f, "on screen it faces away from the donkey: " + raptor.transform.forward);
		Engine.Run(1f);
		// One second later it faces towards negative x, back towards the donkey.
		Assert.True(raptor.transform.forward.x < -0.8f, "turned around: " + raptor.transform.forward);
		Assert.True(raptor.animationRoot.IsPlaying("walk"));
		// The last rigidbody among its children is taken as the head; after GameKilled the
		// character controller is gone and the ragdoll drops by more than 0.5.
		Transform head = raptor.GetComponentsInChildren<Rigidbody>().Last().transform;
		float y = head.position.y;
		raptor.GameKilled();
		Engine.Run(1f);
		Assert.True(raptor.GetComponent<CharacterController>() == null);
		Assert.True(head.position.y < y - 0.5f, "the ragdoll falls: " + head.position);
	}

	[Fact]
	public void SoundsAndMusic()
	{
		StartGame();
		// The title's intro music follows the mute flag from one step to the next.
		AudioSource intro = Find<IntroMusic>().audio;
		Assert.True(intro.isPlaying);
		Global.use.muteMusic = true;
		Engine.Step();
		Assert.False(intro.isPlaying);
		Global.use.muteMusic = false;
		Engine.Step();
		Assert.True(intro.isPlaying);
		// The intro source is destroyed with the title level, and the game level plays one of two
		// songs.
		Engine.LoadLevel(Levels.game);
		Engine.Run(0.5f);
		Assert.True(intro == null);
		AudioSource music = Find<MusicManager>().audio;
		Assert.True(music.isPlaying);
		Assert.Contains(music.clip.name, new[] { "song1", "song2" });
		// A second kick right after the first plays no second swipe; one second later a kick plays
		// it again.
		Press("Kick");
		Press("Kick");
		Assert.Single(sounds, "kickSwipe");
		Engine.Run(1f);
		Press("Kick");
		Assert.Equal(2, sounds.Count(s => s == "kickSwipe"));
		// With sound muted, a kick adds no swipe.
		Global.use.muteSound = true;
		Engine.Run(1f);
		Press("Kick");
		Assert.Equal(2, sounds.Count(s => s == "kickSwipe"));
		// an event without clips plays nothing and breaks nothing
		Global.use.muteSound = false;
		// Empties the swipe's clip list and captures console output around a kick, which must log
		// no error.
		Engine.Live<SoundPlayer>().SelectMany(p => p.sounds).First(e => e.name == "kickSwipe").clips = new AudioClip[0];
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Press("Kick");
		Console.SetOut(console);
		Assert.DoesNotContain("ERROR", log.ToString());
		// the song fades out, and the volume is kept for the next one
		music.volume = 0.5f;
		// StopSong fades the song out and stops it, then puts the volume back to the 0.5 it had.
		MusicManager.instance.StartCoroutine(MusicManager.instance.StopSong());
		Engine.Run(1f);
		Assert.False(music.isPlaying);
		Assert.Equal(0.5f, music.volume);
		// the animatic's music starts after a moment, unless muted meanwhile
		Engine.LoadLevel("Animatics");
		Engine.Step();
		Global.use.muteMusic = true;
		Engine.Run(1.5f);
		Assert.False(Find<AnimaticMusic>().audio.isPlaying);
	}

	[Fact]
	public void Compound()
	{
		StartGame(Levels.game);
		foreach (GameObject fence in GameLevel.compoundFences)
		{
			Place(fence.transform.position.x, 25.8f);
			Press("Kick");
			Engine.Run(0.5f);
		}
		Assert.True(GameLevel.compoundFences.All(f => f == null));
		Assert.True(portal.Get(hash).achievements.ContainsKey(209));
		Assert.False(portal.Get(hash).achievements.ContainsKey(207));
		Place(-20, 36);
		Engine.Run(0.5f);
		Assert.True(portal.Get(hash).achievements.ContainsKey(207));
		Assert.Single(Engine.Live<PlaybackPlayer>());
		Assert.Contains("resetWarp", sounds);
	}

	/// <summary>
	/// Clip names the older controllers play on the donkey's Animation; each clip built here lasts
	/// 0.6 s.
	/// </summary>
	static readonly string[] donkeyClips = { "idle", "run", "jump-ascent", "jump-descent", "jump-flailingDescent", "jump-landing",
		"jump-hardLanding", "jump-takeoff", "kick", "kick-runningLeft", "kick-runningRight", "run-skid" };

	/// <summary>
	/// Builds an object with a box collider of the given size, solid by default or a trigger on
	/// request.
	/// </summary>
	static GameObject Box(string name, Vector3 pos, Vector3 size, bool trigger = false)
	{
		GameObject g = new GameObject(name);
		g.transform.position = pos;
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = size; b.isTrigger = trigger;
		return g;
	}

	static GameObject Camera(Vector3 pos)
	{
		GameObject cam = new GameObject("Main Camera");
		// The MainCamera tag is what Camera.main looks for.
		cam.tag = "MainCamera";
		cam.transform.position = pos;
		cam.AddComponent<Camera>();
		return cam;
	}

	[Fact]
	public void SmallParts()
	{
		// The builders assign these locals, so the test reaches the objects of the current load; a
		// reload assigns them again.
		Renderer water = null, shade = null;
		GameObject dust = null, effect = null, sign = null, donkey = null;
		TextTicker ticker = null;
		Engine.Build(() =>
		{
			GameObject global = new GameObject("Global");
			global.AddComponent<Global>();
			// Two quality settings, Good and Fast; switching to Fast later turns the shade's
			// projector off.
			global.AddComponent<QualityManager>().qualitySettings = new[] {
				new QualitySetting { name = "Good", qualityLevelIndex = 1 }, new QualitySetting { name = "Fast", qualityLevelIndex = 0 } };
		});
		// This delegate builds the Parts level on every load, including the reload that Reset
		// causes through ResetScene.
		Engine.RegisterLevel("Parts", () =>
		{
			GameObject cam = Camera(new Vector3(0, 10, -10));
			cam.transform.LookAt(Vector3.zero);
			cam.AddComponent<LockMouseCursor>();
			cam.AddComponent<ResetScene>();
			Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40));
			donkey = new GameObject("Donkey") { tag = "Donkey" };
			new GameObject("DonkeyCursor").AddComponent<DonkeyCursor>();
			water = new GameObject("Water").AddComponent<Renderer>();
			water.material = new Material();
			// Scrolling 0.5 per second, the offset is 0.25 after the 0.5 s run.
			water.gameObject.AddComponent<UVScroller>().scrollVector = new Vector2(0.5f, 0);
			(dust = new GameObject("Dust")).AddComponent<KillSelf>().suicideTimer = 0.5f;
			SpawnPointActivationEffect e = (effect = new GameObject("Effect")).AddComponent<SpawnPointActivationEffect>();
			e.movementSpeed = 0.05f; e.rotateSpeed = 5; e.deathTimer = 1;
			sign = new GameObject("Sign") { transform = { position = new Vector3(3, 2, 0) } };
			// Sign at x 3 and post at x 1, both at y 2: seen from the post, the anchor is (2, 0,
			// 0).
			sign.AddComponent<SetConfigurableJointAnchor>().configJoint = new GameObject("Post") { transform = { position = new Vector3(1, 2, 0) } }.AddComponent<ConfigurableJoint>();
			// A trigger zone tagged ProjectorTrigger at x 8; the shade's projector is on only
			// while the shade sits inside it.
			Box("ShadeZone", new Vector3(8, 0, 0), new Vector3(2, 2, 2), true).tag = "ProjectorTrigger";
			shade = Box("Shade", new Vector3(0, 0.3f, 0), Vector3.one * 0.5f, true).AddComponent<Renderer>();
			shade.gameObject.AddComponent<Rigidbody>().isKinematic = true;
			shade.gameObject.AddComponent<ProjectorTrigger>().projector = shade.gameObject.AddComponent<Projector>();
			ticker = new GameObject("Ticker").AddComponent<TextTicker>();
			ticker.tickerAnchor = TextTickerAnchor.TopCenter;
			GameObject text = Engine.Prefab("TickerText");
			text.AddComponent<Renderer>();
			text.AddComponent<TextMesh>();
			ticker.textEventPrefab = text.AddComponent<TextEvent>();
		});
		Screen.lockCursor = false;
		Engine.LoadLevel("Parts");
		// The mouse at the right edge of the screen, at half its height.
		Input.mousePosition = new Vector3(Screen.width, Screen.height / 2, 0);
		ticker.Add("first");
		ticker.Add("second");
		Engine.Run(0.5f);
		Assert.True(Screen.lockCursor);
		// the joint's anchor is in its own space: the sign's spot, seen from the post
		Assert.Equal(new Vector3(2, 0, 0), sign.GetComponent<SetConfigurableJointAnchor>().configJoint.anchor);
		Assert.Equal(0.25f, water.material.mainTextureOffset.x, 2);
		Assert.True(effect.transform.position.y > 1, "the effect rises: " + effect.transform.position);
		// the mouse at the screen's right edge: the cursor lies on the donkey's plane, at most 5 away
		Assert.Equal(5f, Vector3.Distance(DonkeyCursor.mouse.position, donkey.transform.position), 3);
		Assert.Equal(0f, DonkeyCursor.mouse.position.y, 3);
		TextEvent[] events = Engine.Live<TextEvent>().OrderBy(t => t.transform.position.y).ToArray();
		Assert.Equal(new[] { "first", "second" }, events.Select(t => t.textMesh.text));
		// The two ticker lines stack about one unit apart, the first below the second.
		Assert.InRange(events[1].transform.position.y - events[0].transform.position.y, 0.9f, 1.01f);
		Projector projector = shade.GetComponent<Projector>();
		// Moving the shade in, out and in again toggles the projector each time within 0.3 s.
		foreach (float x in new[] { 8f, 0f, 8f })
		{
			shade.transform.position = new Vector3(x, 0.3f, 0);
			Engine.Run(0.3f);
			Assert.Equal(x > 0, projector.enabled);
		}
		Assert.True(dust == null && effect == null);
		// Six more seconds clear all the ticker's text events.
		Engine.Run(6f);
		Assert.Empty(Engine.Live<TextEvent>());

		// the lowest quality, then "Reset" reloads the level: the builder's objects are new
		QualityManager.instance.SetQualitySetting("Fast");
		Renderer before = water;
		Press("Reset");
		Engine.Run(0.2f);
		// The old renderer now compares equal to null while the local holds the new one; under
		// Fast the new shade's projector is off and its trigger component removed.
		Assert.True(before == null && water != null);
		Assert.False(shade.GetComponent<Projector>().enabled);
		Assert.Null(shade.GetComponent<ProjectorTrigger>());
	}

	[Fact]
	public void OlderControllers()
	{
		// Each older controller gets a fresh engine and a bare scene: a messenger, playback
		// running forward, a disabled camera controller, flat ground and a donkey with a character
		// controller and every clip.
		foreach (Type type in new[] { typeof(DonkeyControls2), typeof(z_OldDonkeyControls), typeof(DonkeyControlsMouse), typeof(DonkeyControlsOld2), typeof(DonkeyControlsOld) })
		{
			Engine.Reset();
			GameObject donkey = null;
			Engine.Build(() =>
			{
				new GameObject("Messenger").AddComponent<Messenger>();
				new GameObject("Playback").AddComponent<PlaybackManager>().playbackState = EnumPlaybackStates.forward;
				Camera(new Vector3(0, 3, -6)).AddComponent<CameraMotionController>().enabled = false;
				Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
				donkey = new GameObject("Donkey") { tag = "Donkey" };
				CharacterController cc = donkey.AddComponent<CharacterController>();
				cc.radius = 0.5f; cc.height = 1.6f; cc.center = new Vector3(0, 0.8f, 0);
				Animation anim = donkey.AddComponent<Animation>();
				foreach (string n in donkeyClips) anim.AddClip(new AnimationClip { name = n, length = 0.6f }, n);
				// Some controllers need companions: DonkeyControlsOld its animations script,
				// DonkeyControls2 an actions script and a recorder, which the kick check reads.
				if (type == typeof(DonkeyControlsOld)) donkey.AddComponent<DonkeyAnimations>();
				if (type == typeof(DonkeyControls2)) { donkey.AddComponent<DonkeyActionsOld>(); donkey.AddComponent<PlaybackRecorder>(); }
				Component c = donkey.AddComponent(type);
				if (c is DonkeyControls2 c2) { c2.maxSpeedGround = 6; c2.maxSpeedAir = 3; }
				// The mouse controller follows a cursor object 20 ahead, and Fire1 is held for it
				// alone.
				if (c is DonkeyControlsMouse m) { m.maxSpeed = 6; m.mimicTransform = new GameObject("Cursor") { transform = { position = new Vector3(0, 0, 20) } }.transform; }
			});
			// One step lets the controller start before the start position is read.
			Engine.Step();
			Vector3 start = donkey.transform.position;
			Input.SetAxis("Vertical", 1);
			Input.SetButton("Fire1", type == typeof(DonkeyControlsMouse));
			Engine.Run(1f);
			Assert.True(donkey.transform.position.z > start.z + 1, type.Name + " moves forward: " + start + " -> " + donkey.transform.position);
			// Each must move over 1 forward in a second while staying below 0.5 high.
			Assert.True(donkey.transform.position.y < 0.5f, type.Name + " stays on the ground: " + donkey.transform.position);
			if (type == typeof(z_OldDonkeyControls))
			{
				// a jump, and a jump pressed again right after landing waits for the jump delay
				donkey.GetComponent<z_OldDonkeyControls>().jumpDelay = 3;
				Input.SetAxis("Vertical", 0);
				donkey.transform.position = Vector3.zero;
				Engine.Run(0.5f);
				Press("Jump");
				Engine.Run(0.2f);
				Assert.True(donkey.transform.position.y > 0.5f, "jumped: " + donkey.transform.position);
				// By 1.5 s after the first jump the donkey has landed, yet with a 3 s delay the
				// second press leaves it on the ground.
				Engine.Run(1.3f);
				Press("Jump");
				Engine.Run(0.2f);
				Assert.True(donkey.transform.position.y < 0.1f, "not yet again: " + donkey.transform.position);
			}
			if (type != typeof(DonkeyControls2)) continue;
			// a press is one kick, in a frame with two fixed steps or with none
			PlaybackRecorder recorder = donkey.GetComponent<PlaybackRecorder>();
			int kicks = 0;
			foreach (float frame in new[] { 0.05f, 0.001f })
			{
				Input.SetButton("Fire1", true);
				// The running count means each frame, long or short, must add exactly one recorded
				// Kick.
				Engine.Step(frame);
				Input.SetButton("Fire1", false);
				Engine.Run(0.1f);
				Assert.Equal(++kicks, recorder.playbackData.actionData.Cast<ActionDataPoint>().Count(a => a.action == "Kick"));
			}
		}
	}

	// The timer running out only marks the game finished; the next reset ends it, in this order.
	[Fact]
	public void TimerGameOverAndScoreManagerOrderAtTheEndOfAGame()
	{
		StartGame(Levels.game);
		Walk(1f);
		int score = ScoreKeeper.instance.scoresGame.total;
		Assert.True(score > 0);
		Timer.use.currentTime = Timer.use.timeLimit - 0.2f;
		Engine.Run(0.5f);
		// Running out the timer only marks it finished; the game is not over and playback keeps
		// going forward.
		Assert.True(GameOver.timerFinished);
		Assert.False(GameOver.isGameOver);
		Assert.Equal(EnumPlaybackStates.forward, PlaybackManager.use.playbackState);
		Press("Reset");
		Engine.Run(0.3f);
		// The first reset after time is up buzzes instead of travelling: no replay, no game data
		// posted, no game over text and the score unchanged.
		Assert.Contains("resetBuzz", sounds);
		Assert.Empty(Engine.Live<PlaybackPlayer>());
		Assert.Equal(0, Requests("player_set_gamedata"));
		Assert.DoesNotContain("Game Over", GUI.shown);
		Assert.Equal(score, ScoreKeeper.instance.scoresGame.total);

		// The auto-reset then ends the game, pauses playback and posts the profile once.
		PlaybackManager.use.playbackTime = PlaybackManager.use.autoResetTimer;
		Engine.Run(0.5f);
		Assert.True(GameOver.isGameOver);
		Assert.Equal(EnumPlaybackStates.pause, PlaybackManager.use.playbackState);
		Assert.Equal(1, Requests("player_set_gamedata"));
		// ScoreManager saved this game's records before GameOver posted the profile
		Assert.Contains("Most Tacos Collected:3", portal.Get(hash).bestRecords);
		int total = ScoreKeeper.instance.scoresGame.total;
		Assert.Contains("Score: " + total.ToString("#,0", CultureInfo.InvariantCulture), GUI.shown);
		// the game is over: a Reset travels no more
		int donkeys = Engine.Live<PlaybackPlayer>().Count();
		Press("Reset");
		Engine.Run(0.5f);
		Assert.Equal(total, ScoreKeeper.instance.scoresGame.total);
		Assert.Equal(donkeys, Engine.Live<PlaybackPlayer>().Count());
		Assert.Equal(1, Requests("player_set_gamedata"));
	}
}
