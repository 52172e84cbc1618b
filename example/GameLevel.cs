/*
 * Builds the whole level in code through Build, which works in two phases around the static asset
 * flag. While asset is on, every Go call goes through Engine.Prefab, so the donkey, its replay,
 * the raptor, the food, the broken pieces, the hints and the timeline icons become templates.
 * Build then hands those templates to spawners, managers and the HUD. Once the flag is off, Go
 * makes plain scene objects. The helpers build on one another: Go creates and places an object,
 * Box adds a collider, and Solid, Zone, Food, Fence, Switch and the rest combine the two. Build
 * must set terrain before its first Food call, and it leaves the main scene objects in public
 * static fields.
 */
using System.Collections.Generic;
using UnityEngine;

// The game level (Global.levelGame) built in code: the donkey starts at the origin facing +Z, food and a crate lie ahead on +Z.
public static class GameLevel
{
	/// <summary>
	/// Null until Build has run; crate and ball are the kickable props near the start, and door is
	/// the switched door, which the door switch and the gate button both target.
	/// </summary>
	public static GameObject crate, ball, door;
	/// <summary>
	/// fences holds the two loose fences at x ±3 beside the taco line; compoundFences holds the
	/// three fences parented under the Compound object.
	/// </summary>
	public static GameObject[] fences, compoundFences;
	/// <summary>
	/// Only the four scene tacos; the taco prefab that the crate throws is not in this array.
	/// </summary>
	public static Collectable[] tacos;
	/// <summary>
	/// Index 0 is where the spawner starts; index 1 is the point handed to the SpawnMover changer.
	/// </summary>
	public static SpawnPoint[] spawnPoints;
	/// <summary>
	/// Only the door switch's readout is kept; the bridge readout is built but not stored.
	/// </summary>
	public static SwitchTriggerReadout readout;
	public static Camera mainCamera;

	/// <summary>
	/// Model adds one clip per name here: "idle" gets 2 s, "run" 0.5 s and every other clip 0.6 s.
	/// </summary>
	static readonly string[] donkeyClips = { "idle", "run", "jump-ascent", "jump-descent", "jump-flailingDescent", "jump-landing",
		"jump-hardLanding", "jump-takeoff", "kick", "kick-runningLeft", "kick-runningRight", "run-skid" };
	/// <summary>
	/// Build turns each name into one SoundEvent: names starting with "foot" get 0.15 s,
	/// "donkeyScream" 1.5 s and the rest 0.6 s. The eighteen collect sounds are added after these.
	/// </summary>
	static readonly string[] sounds = { "thwack", "switchEnter1", "switchEnter2", "switchEnter3", "launchThump", "donkeyScream", "resetBuzz",
		"chomp", "changeSpawnPoint", "kickSwipe", "crateBreak", "crateRingOut", "fenceShatter", "metalMove", "resetWarp", "reverseBray",
		"donkeyLand", "donkeyJump", "genericHit", "footRight", "footLeft" };
	/// <summary>
	/// While true, Go creates objects through Engine.Prefab instead of new GameObject. Build
	/// switches it on for the prefab section and off before the scene section, so any helper called
	/// between the two switches yields a prefab.
	/// </summary>
	static bool asset;
	/// <summary>
	/// Layer index looked up at the start of Build and read by Food for the visuals' layer mask.
	/// Left at its default of 0, the mask would be 1, the Default layer.
	/// </summary>
	static int terrain;

	// A scene object, or a prefab part while `asset` is on.
	static GameObject Go(string name, Vector3 pos, Transform parent = null, string tag = null)
	{
		// In prefab mode the parent is passed to Engine.Prefab, so the following parent assignment
		// runs only for scene objects.
		GameObject g = asset ? Engine.Prefab(name, parent) : new GameObject(name);
		if (!asset && parent != null) g.transform.parent = parent;
		// Set after parenting, so pos is relative to the parent; with no parent it is the world
		// position.
		g.transform.localPosition = pos;
		// A null tag leaves the object's default tag untouched.
		if (tag != null) g.tag = tag;
		return g;
	}
	static BoxCollider Box(GameObject g, Vector3 size, Vector3 center, bool trigger = false)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = size; b.center = center; b.isTrigger = trigger;
		return b;
	}
	/// <summary>
	/// The collider is centred on the pivot, so pos is the box centre: Ground at y -0.5 with height
	/// 1 has its top at y 0.
	/// </summary>
	static GameObject Solid(string name, Vector3 pos, Vector3 size, Transform parent = null)
	{
		GameObject g = Go(name, pos, parent);
		Box(g, size, Vector3.zero);
		g.AddComponent<Renderer>();
		return g;
	}
	/// <summary>
	/// The trigger is lifted by half its height so the pivot sits on the floor: a zone of height 4
	/// placed at y 0 spans y 0 to 4. Zones are never parented.
	/// </summary>
	static GameObject Zone(string name, Vector3 pos, Vector3 size, string tag = null)
	{
		GameObject g = Go(name, pos, null, tag);
		Box(g, size, new Vector3(0, size.y / 2, 0), true);
		return g;
	}
	static TextMesh Text(string name, Vector3 pos, Transform parent)
	{
		GameObject g = Go(name, pos, parent);
		g.AddComponent<Renderer>();
		return g.AddComponent<TextMesh>();
	}
	/// <summary>
	/// The radius is fixed at 0.5. The donkey's height 1.6 with centre 0.8 spans 0 to 1.6 above the
	/// pivot, while the raptor's height 2 with centre 0 spans -1 to 1.
	/// </summary>
	static CharacterController Body(GameObject g, float height, float centerY)
	{
		CharacterController c = g.AddComponent<CharacterController>();
		c.radius = 0.5f; c.height = height; c.center = new Vector3(0, centerY, 0);
		return c;
	}
	/// <summary>
	/// A positive life adds KillSelf with that timer, while 0 adds none. The emitter is returned,
	/// so callers that need the object take .gameObject.
	/// </summary>
	static ParticleEmitter Particles(string name, float life, Transform parent = null)
	{
		GameObject g = Go(name, Vector3.zero, parent);
		if (life > 0) g.AddComponent<KillSelf>().suicideTimer = life;
		return g.AddComponent<ParticleEmitter>();
	}
	static Animation Model(Transform parent)
	{
		GameObject g = Go("Model", Vector3.zero, parent);
		g.AddComponent<Renderer>();
		Animation a = g.AddComponent<Animation>();
		foreach (string n in donkeyClips) a.AddClip(new AnimationClip { name = n, length = n == "idle" ? 2f : n == "run" ? 0.5f : 0.6f }, n);
		// Makes idle the default clip; it must come after the loop has added that clip.
		a.clip = a["idle"].clip;
		return a;
	}
	static Collectable Food(string type, Vector3 pos, bool resettable, GameObject effect)
	{
		// Capitalises the first letter for the object name, so "taco" becomes "Taco". type must be
		// non-empty, because Substring(0, 1) throws on an empty string.
		GameObject g = Go(type.Substring(0, 1).ToUpper() + type.Substring(1), pos);
		Box(g, Vector3.one * 0.8f, Vector3.zero, true);
		Collectable c = g.AddComponent<Collectable>();
		c.collectType = type;
		c.collectEffect = effect;
		// Build passes false for the prefabs and true for every food placed in the scene.
		if (resettable) g.AddComponent<Resettable>();
		GameObject v = Go("Visuals", Vector3.zero, g.transform);
		v.AddComponent<Renderer>();
		CollectableVisuals cv = v.AddComponent<CollectableVisuals>();
		cv.collectable = c;
		// Depends on terrain having been set by Build.
		cv.layerMask = 1 << terrain;
		return c;
	}
	static GameObject Broken(string name, float mass, params Vector3[] velocities)
	{
		GameObject g = Go(name, Vector3.zero);
		// Each broken prefab gets freezeInTime 1 and removes itself through KillSelf after 3 s.
		g.AddComponent<BrokenObject>().freezeInTime = 1f;
		g.AddComponent<KillSelf>().suicideTimer = 3f;
		foreach (Vector3 v in velocities)
		{
			// Each piece starts 0.3 out on x and z, on the side its velocity points to: (4, 3, 1)
			// starts at (0.3, 0, 0.3) and (-4, 2, -1) at (-0.3, 0, -0.3).
			GameObject p = Go("Piece", new Vector3(Mathf.Sign(v.x) * 0.3f, 0, Mathf.Sign(v.z) * 0.3f), g.transform);
			Box(p, Vector3.one * 0.3f, Vector3.zero);
			p.AddComponent<Renderer>();
			Rigidbody r = p.AddComponent<Rigidbody>();
			// Every piece of one broken object shares the same mass.
			r.mass = mass; r.velocity = v;
		}
		return g;
	}
	static GameObject Fence(string name, Vector3 pos, Transform parent, float health, bool resettable, GameObject broken, GameObject dust)
	{
		// A 0.2 by 1.5 by 2 slab, thin along local x and 2 long along z. Build places fences at y
		// 0.75 so that their bottom rests on the ground.
		GameObject g = Solid(name, pos, new Vector3(0.2f, 1.5f, 2f), parent);
		// The fence is kinematic, so physics moves it only when the code does.
		g.AddComponent<Rigidbody>().isKinematic = true;
		g.AddComponent<Kickable>().kickType = "fence";
		g.AddComponent<Breakable>().health = health;
		g.AddComponent<Destroyable>().destroyType = "fence";
		BreakableFenceHandler h = g.AddComponent<BreakableFenceHandler>();
		h.prefabBroken = broken;
		// The single dust prefab is wrapped in a one-element array.
		h.prefabParticles = new[] { dust };
		if (resettable) g.AddComponent<Resettable>();
		return g;
	}
	static SwitchTriggerStay Switch(string name, Vector3 pos, int donkeys, EnumTriggerTypes type, params GameObject[] targets)
	{
		// A 1.5 by 1 by 1.5 trigger pad on the floor. donkeys sets how many donkeys the pad needs:
		// Build uses 1 for the door and 2 for the bridge.
		GameObject g = Zone(name, pos, new Vector3(1.5f, 1f, 1.5f));
		g.AddComponent<Renderer>();
		SwitchTriggerStay s = g.AddComponent<SwitchTriggerStay>();
		s.donkeysToTrigger = donkeys; s.triggerType = type; s.targetObjects = targets;
		return s;
	}
	static SwitchTriggerReadout Readout(string name, SwitchTriggerStay trigger, Transform bulb)
	{
		// The text floats 2.5 above the trigger's world position and is left unparented. Both
		// readouts share the same bulb prefab.
		TextMesh t = Text(name, trigger.transform.position + new Vector3(0, 2.5f, 0), null);
		SwitchTriggerReadout r = t.gameObject.AddComponent<SwitchTriggerReadout>();
		r.trigger = trigger; r.text = t; r.lightBulbPrefab = bulb;
		// The bulb locator sits 0.5 above the text, and the bulb light emitter is created with no
		// KillSelf.
		r.lightBulbLocation = Go("Bulbs", new Vector3(0, 0.5f, 0), t.transform).transform;
		r.lightBulbParticleEmitter = Particles("BulbLight", 0, t.transform);
		return r;
	}
	static SwitchedDoor Door(string name, Vector3 pos, Vector3 size, Vector3 closedEuler, Vector3 openPos, Vector3 openEuler)
	{
		GameObject g = Solid(name, pos, size);
		g.transform.eulerAngles = closedEuler;
		SwitchedDoor d = g.AddComponent<SwitchedDoor>();
		g.rigidbody.isKinematic = true;
		// Every door built here takes 1.5 s to animate.
		d.openPosition = openPos; d.openRotation = openEuler; d.animationDuration = 1.5f;
		return d;
	}
	static T Hint<T>(string name, GUISkin skin) where T : MonoBehaviour
	{
		T h = Go(name, Vector3.zero).AddComponent<T>();
		// Sets the public field named "skin" by reflection. T must declare a public instance field
		// of that name, or GetField returns null and SetValue throws NullReferenceException.
		typeof(T).GetField("skin").SetValue(h, skin);
		return h;
	}

	public static void Build()
	{
		// Must come first, because Food reads terrain.
		terrain = LayerMask.NameToLayer("Terrain");
		// kickMask covers every layer except layer 2, which Unity reserves for Ignore Raycast; the
		// raptor spawn area is later put on that layer so the kick mask skips it.
		LayerMask terrainMask = 1 << terrain, kickMask = ~(1 << 2);
		// One skin object is shared by all five hints.
		GUISkin skin = new GUISkin { name = "GameSkin" };

		// Prefabs (assets: copied into the scene by Instantiate only)
		asset = true;
		// The collect effect removes itself after 1 s, and all food, prefab and scene alike,
		// shares it.
		GameObject collectEffect = Particles("CollectEffect", 1f).gameObject;
		// The taco and burrito prefabs are not resettable; the crate's spawner throws them.
		Collectable tacoPrefab = Food("taco", Vector3.zero, false, collectEffect);
		Collectable burritoPrefab = Food("burrito", Vector3.zero, false, collectEffect);
		// Four crate pieces fly diagonally outward and upward, one toward each corner of x and z.
		GameObject crateBroken = Broken("CrateBroken", 1f, new Vector3(4, 3, 1), new Vector3(-4, 3, 1), new Vector3(4, 2, -1), new Vector3(-4, 2, -1));
		// Two heavier fence pieces, mass 10, fly left and right.
		GameObject fenceBroken = Broken("FenceBroken", 10f, new Vector3(1, 2, 0.5f), new Vector3(-1, 2, 0.5f));
		GameObject fenceDust = Particles("FenceDust", 1f).gameObject;
		GameObject spawnEffect = Go("SpawnEffect", Vector3.zero);
		spawnEffect.AddComponent<Renderer>();
		SpawnPointActivationEffect spe = spawnEffect.AddComponent<SpawnPointActivationEffect>();
		spe.movementSpeed = 0.05f; spe.rotateSpeed = 5f; spe.deathTimer = 1.5f;
		// One bulb prefab serves both readouts.
		Transform bulb = Go("LightBulb", Vector3.zero).transform;
		bulb.gameObject.AddComponent<Renderer>();

		// The donkey and its replay
		GameObject d = Go("Donkey", Vector3.zero, null, "Donkey");
		// Fills the donkey's capsule from 0 to 1.6 above its feet.
		CharacterController cc = Body(d, 1.6f, 0.8f);
		Animation anim = Model(d.transform);
		Donkey donkey = d.AddComponent<Donkey>();
		donkey.input = d.AddComponent<DonkeyInput>();
		donkey.controls = d.AddComponent<DonkeyControls>();
		// The ground test mask is the terrain layer plus layer 0, the Default layer.
		donkey.controls.layersGround = terrainMask | 1;
		donkey.actions = d.AddComponent<DonkeyActions>();
		// The kick origin is 0.8 up, level with the capsule centre.
		donkey.actions.offset = new Vector3(0, 0.8f, 0);
		donkey.actions.layerMask = kickMask;
		donkey.animations = d.AddComponent<DonkeyAnimations>();
		DonkeyEffects fx = donkey.effects = d.AddComponent<DonkeyEffects>();
		fx.grassLayerMask = terrainMask;
		// The running dust emitters get no KillSelf; the skid, stop and splash bursts remove
		// themselves after 1 s.
		fx.grassDustPrefab = Particles("GrassDust", 0); fx.waterDustPrefab = Particles("WaterDust", 0);
		fx.skidDustPrefab = Particles("SkidDust", 1f); fx.stopDustPrefab = Particles("StopDust", 1f);
		fx.skidSplashPrefab = Particles("SkidSplash", 1f); fx.stopSplashPrefab = Particles("StopSplash", 1f);
		donkey.recorder = d.AddComponent<PlaybackRecorder>();
		// The recorder is given the model's Animation, the same one that follow points at.
		donkey.recorder.animationC = anim;
		d.AddComponent<DonkeyRunLoop>();
		donkey.controller = cc;
		donkey.follow = anim.transform;
		// The blob shadow is a small trigger tagged ProjectorTrigger with a kinematic Rigidbody.
		// Unity raises trigger events only when one side has a Rigidbody, and ShadeZone has none.
		GameObject shade = Go("BlobShadow", Vector3.zero, d.transform, "ProjectorTrigger");
		Box(shade, new Vector3(0.6f, 0.6f, 0.6f), new Vector3(0, 0.3f, 0), true);
		shade.AddComponent<Rigidbody>().isKinematic = true;
		shade.AddComponent<ProjectorTrigger>().projector = shade.AddComponent<Projector>();
		// Handed to the spawner as the template for each new donkey.
		Transform donkeyPrefab = d.transform;

		// The replay template has the same capsule and kick setup as the donkey, but no input,
		// controls, effects or recorder; it is played by PlaybackPlayer.
		GameObject r = Go("DonkeyReplay", Vector3.zero, null, "DonkeyReplay");
		Body(r, 1.6f, 0.8f);
		PlaybackPlayer replayPrefab = r.AddComponent<PlaybackPlayer>();
		replayPrefab.animationC = Model(r.transform);
		DonkeyActions ra = r.AddComponent<DonkeyActions>();
		ra.offset = new Vector3(0, 0.8f, 0); ra.layerMask = kickMask;

		// Raptor, hints, ticker text, timeline icons
		GameObject rp = Go("Raptor", Vector3.zero);
		Body(rp, 2f, 0);
		Animation walk = Go("Root", Vector3.zero, rp.transform).AddComponent<Animation>();
		// A 1 s looping walk clip, assigned as the default clip in the same statement.
		walk.AddClip(walk.clip = new AnimationClip { name = "walk", length = 1f, wrapMode = WrapMode.Loop }, "walk");
		RaptorController raptor = rp.AddComponent<RaptorController>();
		raptor.animationRoot = walk;
		rp.AddComponent<Killable>().kickType = "raptor";
		// Adds two boxes under the animation root: the body at the origin and the head 0.6 up and
		// 0.9 forward. The name is chosen by whether the position is zero.
		foreach (Vector3 p in new[] { Vector3.zero, new Vector3(0, 0.6f, 0.9f) })
		{
			GameObject piece = Go(p == Vector3.zero ? "Body" : "Head", p, walk.transform);
			Box(piece, new Vector3(0.6f, 0.6f, 1f), Vector3.zero);
			piece.AddComponent<Rigidbody>();
		}
		HintTacos hintTacos = Hint<HintTacos>("HintTacos", skin);
		HintMovement hintMovement = Hint<HintMovement>("HintMovement", skin);
		HintKick hintKick = Hint<HintKick>("HintKick", skin);
		HintTimeTravel hintTimeTravel = Hint<HintTimeTravel>("HintTimeTravel", skin);
		HintPreviousDonkeys hintDonkeys = Hint<HintPreviousDonkeys>("HintPreviousDonkeys", skin);
		TextEvent tickerText = Text("TickerText", Vector3.zero, null).gameObject.AddComponent<TextEvent>();
		Dictionary<string, Transform> icons = new Dictionary<string, Transform>();
		// The order here fixes each type's UV column, timeline row and position in the icon
		// arrays; the score table lists the same five types.
		string[] types = { "taco", "burrito", "milkshake", "crate", "fence" };
		for (int i = 0; i < types.Length; i++)
		{
			TimelineIconSprite s = Go("Icon " + types[i], Vector3.zero).AddComponent<TimelineIconSprite>();
			// Each icon takes a 0.2-wide UV strip: taco 0 to 0.2, burrito 0.2 to 0.4, on up to
			// fence 0.8 to 1.
			s.lowerLeftUV = new Vector2(i * 0.2f, 0); s.dimensionsUV = new Vector2(0.2f, 1);
			icons[types[i]] = s.transform;
		}
		// Every object built after this line is a scene object.
		asset = false;

		// Ground, walls, water, shade zone
		GameObject ground = Solid("Ground", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
		ground.tag = "Ground";
		// Food visuals and the donkey's ground and grass masks rely on this layer.
		ground.layer = terrain;
		// The walls stand at ±60 on x or on z, lifted 2 so that their 4-high box spans 0 to 4. A
		// wall with a non-zero x is thin in x and 120 long in z; the others are the reverse.
		foreach (Vector3 w in new[] { new Vector3(60, 0, 0), new Vector3(-60, 0, 0), new Vector3(0, 0, 60), new Vector3(0, 0, -60) })
			Solid("Wall", w + Vector3.up * 2, w.x != 0 ? new Vector3(1, 4, 120) : new Vector3(120, 4, 1));
		// The river's top is at -0.4995 + 0.5 = 0.0005, just above the ground's top at 0. It spans
		// x -12 to -8 and z 0 to 20.
		GameObject river = Solid("River", new Vector3(-10, -0.4995f, 10), new Vector3(4, 1, 20));
		river.layer = terrain;
		river.renderer.material = new Material { name = "Water" };
		river.AddComponent<WaterSurface>();
		river.AddComponent<UVScroller>().scrollVector = new Vector2(0.1f, 0);
		// The shade zone spans x -6 to 6 and z -2 to 14, covering the start and the food line.
		Zone("ShadeZone", new Vector3(0, 0, 6), new Vector3(12, 4, 16), "ProjectorTrigger");

		// Spawn points under the spawner, and a changer that moves the second one
		GameObject sp = Go("DonkeySpawner", Vector3.zero);
		spawnPoints = new SpawnPoint[2];
		// The first point is the donkey's start at the origin; the second lies ahead and to the
		// right at (6, 0, 14).
		Vector3[] spots = { Vector3.zero, new Vector3(6, 0, 14) };
		for (int i = 0; i < 2; i++)
		{
			GameObject g = Go("SpawnPoint" + (i + 1), spots[i], sp.transform);
			// The 1.5 by 2 by 1.5 trigger is lifted 1 so that it stands on the floor.
			Box(g, new Vector3(1.5f, 2, 1.5f), new Vector3(0, 1, 0), true);
			SpawnPoint s = spawnPoints[i] = g.AddComponent<SpawnPoint>();
			s.activeParticles = Particles("Particles", 0, g.transform);
			s.lightBeam = Go("Beam", new Vector3(0, 5, 0), g.transform).AddComponent<Renderer>();
			s.colorActive = new Color(0.3f, 1, 0.3f, 0.5f); s.colorInactive = new Color(1, 1, 1, 0.2f);
			s.activationEffect = spawnEffect;
		}
		DonkeySpawner spawner = sp.AddComponent<DonkeySpawner>();
		spawner.donkeyPrefab = donkeyPrefab;
		spawner.initialSpawnPoint = spawnPoints[0];
		// The SpawnMover pad gets spawnPoints[1] and an empty marker object at (12, 0, 26) as the
		// new location.
		SpawnPointChanger spawnChanger = Zone("SpawnMover", new Vector3(12, 0, 20), new Vector3(2, 2, 2)).AddComponent<SpawnPointChanger>();
		spawnChanger.spawnPoint = spawnPoints[1].transform;
		spawnChanger.newSpawnLocation = Go("SpawnPoint2 Moved", new Vector3(12, 0, 26)).transform;

		// Camera
		GameObject cam = Go("Main Camera", new Vector3(0, 3, -6), null, "MainCamera");
		mainCamera = cam.AddComponent<Camera>();
		// The camera sits 3 up and 6 behind the start, looking at (0, 1, 0) along +Z, the
		// direction the donkey faces.
		cam.transform.LookAt(new Vector3(0, 1, 0));
		CameraMotionController cmc = cam.AddComponent<CameraMotionController>();
		cam.AddComponent<MainCamera>();
		cam.AddComponent<LockMouseCursor>();
		// The recenter object starts at the camera's position but is not parented to it.
		cmc.recenteringObject = Go("CameraRecenter", cam.transform.position).AddComponent<CameraRecenterObject>();
		Go("DonkeyCursor", Vector3.zero).AddComponent<DonkeyCursor>();

		// Food ahead on +Z, a crate that throws food, a ball, fences
		tacos = new[] { Food("taco", new Vector3(0, 0.6f, 3), true, collectEffect), Food("taco", new Vector3(0, 0.6f, 4.5f), true, collectEffect),
			Food("taco", new Vector3(0, 0.6f, 6), true, collectEffect), Food("taco", new Vector3(6, 0.6f, 11), true, collectEffect) };
		// The burrito at z 13 and the milkshake at z 16 continue the taco line at z 3, 4.5 and 6
		// on past the crate.
		Food("burrito", new Vector3(0, 0.6f, 13), true, collectEffect);
		Food("milkshake", new Vector3(0, 0.6f, 16), true, collectEffect);
		// The unit crate at y 0.5 rests on the ground at z 9, past the first three tacos.
		crate = Solid("Crate", new Vector3(0, 0.5f, 9), Vector3.one);
		crate.AddComponent<Rigidbody>().mass = 5f;
		crate.AddComponent<Kickable>().kickType = "crate";
		crate.AddComponent<Breakable>().health = 10f;
		crate.AddComponent<Destroyable>().destroyType = "crate";
		// Breaking the crate throws two tacos and one burrito forward and up; the burrito gets the
		// strongest push, (0, 5, 4).
		crate.AddComponent<CollectableSpawner>().spawnData = new[] {
			new CollectableSpawnData { collectable = tacoPrefab, spawnForce = new Vector3(0.6f, 4, 3) },
			new CollectableSpawnData { collectable = tacoPrefab, spawnForce = new Vector3(-0.6f, 4, 3.5f) },
			new CollectableSpawnData { collectable = burritoPrefab, spawnForce = new Vector3(0, 5, 4) } };
		crate.AddComponent<BreakableCrateHandler>().brokenPrefab = crateBroken;
		crate.AddComponent<Resettable>();
		ball = Solid("Ball", new Vector3(2.5f, 0.5f, 2), Vector3.one);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Kickable>().kickType = "ball";
		ball.AddComponent<GenericCollisionSound>();
		ball.AddComponent<Resettable>();
		// These fences flank the taco line at x ±3 and z 6, with health 20 against 10 for the
		// compound fences, and they are resettable.
		fences = new[] { Fence("Fence", new Vector3(3, 0.75f, 6), null, 20f, true, fenceBroken, fenceDust),
			Fence("Fence", new Vector3(-3, 0.75f, 6), null, 20f, true, fenceBroken, fenceDust) };
		ComboDebug comboDebug = Go("ComboDebug", new Vector3(1.5f, 0.6f, 2)).AddComponent<ComboDebug>();
		comboDebug.debug = true;
		comboDebug.taco = tacoPrefab.transform;

		// Switches: a door (and a button that toggles it), a two-donkey bridge, a cannon pad
		door = Door("Door", new Vector3(-8, 1.5f, 8), new Vector3(3, 3, 0.3f), Vector3.zero, new Vector3(0, 3, 0), Vector3.zero).gameObject;
		// The door panel is 3 high with its centre at 1.5, so its bottom is at 0. One donkey on
		// the pad is enough; the one-shot gate button targets the same door.
		SwitchTriggerStay switchTrigger = Switch("DoorSwitch", new Vector3(-5, 0, 4), 1, EnumTriggerTypes.Door, door);
		readout = Readout("DoorReadout", switchTrigger, bulb);
		SwitchTriggerEnter gateButton = Zone("GateButton", new Vector3(-11, 0, 4), new Vector3(1.5f, 1, 1.5f)).AddComponent<SwitchTriggerEnter>();
		gateButton.targetObjects = new[] { door };
		gateButton.oneShot = true;
		GameObject bridge = Door("Bridge", new Vector3(-10, 0.1f, 22), new Vector3(4, 0.2f, 2), new Vector3(0, 0, 80), Vector3.zero, Vector3.zero).gameObject;
		// The bridge pad needs two donkeys at once.
		SwitchTriggerStay bridgeTrigger = Switch("BridgeSwitch", new Vector3(-5, 0, 12), 2, EnumTriggerTypes.Bridge, bridge);
		Readout("BridgeReadout", bridgeTrigger, bulb);
		GameObject cannon = Zone("Cannon", new Vector3(8, 0, 2), new Vector3(1.5f, 1, 1.5f));
		cannon.transform.eulerAngles = new Vector3(0, -90, 0);
		cannon.AddComponent<Renderer>();
		SwitchedLauncher launcher = cannon.AddComponent<SwitchedLauncher>();
		launcher.anim = Go("Barrel", Vector3.zero, cannon.transform).AddComponent<Animation>();
		launcher.anim.AddClip(launcher.anim.clip = new AnimationClip { name = "fire", length = 0.5f }, "fire");
		launcher.aimer = Go("Aimer", Vector3.zero, cannon.transform).transform;
		// This is a world rotation, so the cannon's -90 yaw is not included in it.
		launcher.aimer.rotation = Quaternion.Euler(30, 0, 0);
		launcher.force = 0.5f;
		SwitchTriggerStay cannonTrigger = launcher.trigger = cannon.AddComponent<SwitchTriggerStay>();
		// The cannon pad can fire again every 2 s, and its only target is the cannon itself.
		cannonTrigger.repeatable = true; cannonTrigger.repeatTime = 2f;
		cannonTrigger.triggerType = EnumTriggerTypes.Cannon;
		cannonTrigger.targetObjects = new[] { cannon };

		// Shipping compound: its fences and the escape trigger
		ShippingCompoundFences compound = Go("Compound", new Vector3(-20, 0, 30)).AddComponent<ShippingCompoundFences>();
		compoundFences = new GameObject[3];
		for (int i = 0; i < 3; i++)
			compoundFences[i] = Fence("CompoundFence", new Vector3(-2 + 2 * i, 0.75f, -3), compound.transform, 10f, false, fenceBroken, fenceDust);
		// A 90° yaw turns each fence's 2-long side onto x, so the three fences, 2 apart, join into
		// one 6-wide row from x -23 to -17.
		foreach (GameObject f in compoundFences) f.transform.eulerAngles = new Vector3(0, 90, 0);
		// The escape trigger spans the same x range, -23 to -17, at z 36, past the fence row.
		Zone("CompoundEscape", new Vector3(-20, 0, 36), new Vector3(6, 2, 1)).AddComponent<EscapeCompoundTrigger>();

		// Raptors to the side, turned by TurnAround zones; a joint sign
		RaptorManager raptors = Go("Raptors", Vector3.zero).AddComponent<RaptorManager>();
		raptors.raptorPrefab = raptor;
		// At most two raptors; the prefab is the raptor template built in the prefab section.
		raptors.maxRaptors = 2;
		GameObject area = Zone("RaptorArea", new Vector3(35, 0, 10), new Vector3(20, 4, 20));
		// Layer 2 keeps the large spawn box out of the donkey's kick mask.
		area.layer = 2;
		raptors.spawnAreaBox = area.collider;
		Zone("TurnAround", new Vector3(22, 0, 0), new Vector3(1, 4, 6), "TurnAround");
		// The spawn area spans x 25 to 45; these TurnAround zones stand just outside it, at x 22
		// and 48.
		Zone("TurnAround", new Vector3(48, 0, 0), new Vector3(1, 4, 6), "TurnAround");
		GameObject sign = Go("Sign", new Vector3(-3, 2, 0));
		// The sign is kinematic and holds the ConfigurableJoint that the anchor script is pointed
		// at.
		sign.AddComponent<Rigidbody>().isKinematic = true;
		sign.AddComponent<SetConfigurableJointAnchor>().configJoint = sign.AddComponent<ConfigurableJoint>();

		// Game systems
		GameplayHints hints = Go("GameplayHints", Vector3.zero).AddComponent<GameplayHints>();
		hints.hintTacos = hintTacos; hints.hintMovement = hintMovement; hints.hintKick = hintKick;
		hints.hintTimeTravel = hintTimeTravel; hints.hintDonkeys = hintDonkeys;
		GameObject pb = Go("Playback", Vector3.zero);
		pb.AddComponent<PlaybackManager>();
		pb.AddComponent<DonkeyPlayback>().donkeyPlaybackPrefab = replayPrefab;
		GameObject sm = Go("ScoreManager", Vector3.zero);
		// The scores follow the same five types as the timeline icons.
		sm.AddComponent<ScoreManager>().scoreAmounts = new[] { Amount("taco", 100), Amount("burrito", 250), Amount("milkshake", 500), Amount("crate", 200), Amount("fence", 150) };
		GameObject gs = Go("GameSounds", Vector3.zero);
		SoundPlayer soundPlayer = gs.AddComponent<SoundPlayer>();
		List<SoundEvent> events = new List<SoundEvent>();
		foreach (string n in sounds) events.Add(Sound(n, n.StartsWith("foot") ? 0.15f : n == "donkeyScream" ? 1.5f : 0.6f));
		// Adds collect1 through collect18, 0.5 s each, after the named sounds.
		for (int i = 1; i <= 18; i++) events.Add(Sound("collect" + i, 0.5f));
		soundPlayer.sounds = events.ToArray();
		GameSounds sounder = gs.AddComponent<GameSounds>();
		sounder.player = soundPlayer;
		sounder.tickingAudioSource = Go("Ticking", Vector3.zero, gs.transform).AddComponent<AudioSource>();
		// A 9 s ticking clip sits on its own child AudioSource.
		sounder.tickingAudioSource.clip = Levels.Clip("ticking", 9f);
		GameObject music = Go("Music", Vector3.zero);
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>().song = new[] { Levels.Clip("song1", 120f), Levels.Clip("song2", 150f) };
		// Each sprite manager object also carries its own SpriteManager.
		Go("ShadowSprites", Vector3.zero).AddComponent<SpriteManager>().gameObject.AddComponent<ShadowSpriteManager>();
		Go("TimelineSprites", Vector3.zero).AddComponent<SpriteManager>().gameObject.AddComponent<TimelineSpriteManager>();

		// HUD: timer, timeline, score, combos, ticker
		Transform hud = Go("HUD", new Vector3(0, -100, 0)).transform;
		GameObject timer = Go("Timer", Vector3.zero, hud);
		Timer t = timer.AddComponent<Timer>();
		// The bar and the timer text are placed relative to the HUD root, which sits 100 below the
		// origin.
		t.timerBar = Go("TimerBar", new Vector3(0, 5, 0), hud).transform;
		Go("BarFill", Vector3.zero, t.timerBar).AddComponent<Renderer>();
		Go("BarFrame", Vector3.zero, t.timerBar).AddComponent<Renderer>();
		timer.AddComponent<GameOver>();
		TimerText tt = Text("TimerText", new Vector3(0, 4, 0), hud).gameObject.AddComponent<TimerText>();
		(tt.infinitiRenderer = Go("Infinity", Vector3.zero, tt.transform).AddComponent<Renderer>()).enabled = false;
		Timeline tl = Go("Timeline", new Vector3(0, 3, 0), hud).AddComponent<Timeline>();
		Transform tlt = tl.transform;
		tl.needleStart = Go("NeedleStart", new Vector3(-5, 0, 0), tlt).transform;
		tl.needleEnd = Go("NeedleEnd", new Vector3(5, 0, 0), tlt).transform;
		// The needle and the culler start at the left end, -5, of a span from -5 to 5.
		tl.timelineNeedle = Go("Needle", new Vector3(-5, 0, 0), tlt).transform;
		tl.cullerStart = Go("CullerStart", new Vector3(-5, 0, 0), tlt).transform;
		tl.cullerEnd = Go("CullerEnd", new Vector3(5, 0, 0), tlt).transform;
		tl.culler = Go("Culler", new Vector3(-5, 0, 0), tlt).transform;
		tl.background = Go("Background", Vector3.zero, tlt).transform;
		tl.background.gameObject.AddComponent<Renderer>();
		tl.icons = new TimelineIconSpawner[types.Length];
		for (int i = 0; i < types.Length; i++)
			tl.icons[i] = new TimelineIconSpawner { name = types[i], locator = Go("Row " + types[i], new Vector3(0, 0.5f + 0.3f * i, 0), tlt).transform, prefab = icons[types[i]] };
		Go("TimelineCombos", new Vector3(-6, 0, 0), tlt).AddComponent<TimelineCombos>().needle = tl.timelineNeedle;
		Text("Score", new Vector3(0, 6, 0), hud).gameObject.AddComponent<ScoreTextDisplay>();
		Text("ComboCollect", new Vector3(-3, 6, 0), hud).gameObject.AddComponent<ComboDisplay>().comboName = "collect";
		Text("ComboDestroy", new Vector3(3, 6, 0), hud).gameObject.AddComponent<ComboDisplay>().comboName = "destroy";
		// Three combo texts stacked 0.5 apart: eat, kick and kill.
		TimeDonkeyComboDebug cd = Go("ComboTexts", new Vector3(0, 7, 0), hud).AddComponent<TimeDonkeyComboDebug>();
		cd.comboTextEat = Text("ComboEat", Vector3.zero, cd.transform);
		cd.comboTextKick = Text("ComboKick", new Vector3(0, 0.5f, 0), cd.transform);
		cd.comboTextKill = Text("ComboKill", new Vector3(0, 1, 0), cd.transform);
		GameObject tk = Go("TextTicker", new Vector3(0, 8, 0), hud);
		TextTicker ticker = tk.AddComponent<TextTicker>();
		ticker.textEventPrefab = tickerText;
		ticker.tickerAnchor = TextTickerAnchor.TopCenter;
		tk.AddComponent<ComboTicker>();
	}

	static ScoreAmount Amount(string type, int amount) { return new ScoreAmount { scoreType = type, amount = amount }; }
	/// <summary>
	/// Each sound event gets a single clip carrying the event's own name.
	/// </summary>
	static SoundEvent Sound(string name, float length) { return new SoundEvent { name = name, clips = new[] { Levels.Clip(name, length) } }; }
}
