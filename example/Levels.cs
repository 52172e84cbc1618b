/*
 * Sets up every level the run can load: Register maps each level name to its builder,
 * BuildPersistent creates the shared objects and fills them with quality settings, combos, score
 * texts and bonuses, and the Build methods lay out each scene from small helpers. BuildLoading
 * reads Global.use.levelGame, which BuildPersistent copies from game, so the persistent objects
 * must exist before Loading is built. Find and ScreenPoint turn an object name into a pixel point
 * through the main camera, which is how a scripted click lands on a menu item.
 */
using System;
using System.Linq;
using UnityEngine;

// The engine's part for the menus: levels registered in build order, the persistent objects, Title, Animatics, Loading.
public static class Levels
{
	/// <summary>
	/// Name under which the game level is registered. BuildPersistent also copies it into
	/// Global.levelGame, which FlowGame, FlowSandbox and the Loading scene load, so assigning it
	/// after those calls leaves the two names apart.
	/// </summary>
	public static string game = "Game";

	public static void Register()
	{
		Engine.RegisterLevel("Title", BuildTitle);
		Engine.RegisterLevel("Animatics", BuildAnimatics);
		Engine.RegisterLevel("Loading", BuildLoading);
		Engine.RegisterLevel(game, GameLevel.Build);
	}

	public static void BuildPersistent()
	{
		Engine.Build(() =>
		{
			GameObject g = new GameObject("Global");
			// Global.Awake publishes this as Global.instance and Global.use and keeps its object
			// across level loads; any later Global destroys itself.
			Global global = g.AddComponent<Global>();
			global.levelGame = game;
			// Global.FlowSandbox clones this component one frame after loading the game level.
			global.hintSandbox = Engine.Prefab("HintSandbox").AddComponent<HintSandbox>();
			global.hintSandbox.skin = new GUISkin();
			// QualityManager sits on Global's object and survives level loads with it, since its
			// own Awake does not keep it. The first entry, Good, is what currentSetting gives
			// until a name is chosen. The literal 0 converts implicitly to GraphicsTestResults.
			g.AddComponent<QualityManager>().qualitySettings = new[] { Quality("Good", 1, 0), Quality("Fast", 0, 0), Quality("Beautiful", 2, GraphicsTestResults.FailedShadows) };
			// No listener has to exist first: messages go to Messenger's static queue, and this
			// instance delivers them in LateUpdate.
			new GameObject("Messenger").AddComponent<Messenger>();
			GameObject e = new GameObject("Evvivan");
			Evvivan evvivan = e.AddComponent<Evvivan>();
			evvivan.gameSlug = "time-donkey";
			evvivan.evvivanSkin = new GUISkin();
			evvivan.popup = Engine.Prefab("EvvivanPopup").AddComponent<EvvivanPopup>();
			// Global's login reads the stored hash from EvvivanCookies and passes the achievements
			// line to EvvivanAchievements.instance, skipping that step when the instance is null.
			e.AddComponent<EvvivanCookies>();
			e.AddComponent<EvvivanAchievements>();
			ScoreKeeper keeper = new GameObject("ScoreKeeper").AddComponent<ScoreKeeper>();
			keeper.defaultFormat = ScoreDisplayFormat.Commas;
			// Each combo matches score events by type. Destroy overrides the defaults timeFirst 2
			// and timeMax 5: its first event grants 3 s and its timer is capped at 6 s, while
			// later events add timeIncrease, 1 s.
			keeper.combos = new[] { new ScoreCombo { type = "collect", name = "Eat" }, new ScoreCombo { type = "destroy", name = "Destroy", timeFirst = 3, timeMax = 6 } };
			// Descriptions are keyed by type and variant, and the types match the combo types.
			keeper.descriptions = new[] { Text("collect", "taco", "Taco"), Text("collect", "burrito", "Burrito"), Text("collect", "milkshake", "Milkshake"),
				Text("destroy", "crate", "Crate"), Text("destroy", "fence", "Fence") };
			// name is the key, display the title and points the award; highest carries 0 points.
			keeper.bonuses = new[] {
				Bonus("naughty", "Naughty Donkey", "Broke 10 crates.", 5000), Bonus("cratesbane", "Cratesbane", "Broke 20 crates.", 10000),
				Bonus("valuemeal", "Value Meal", "An Eat combo of 30.", 10000), Bonus("supersized", "Supersized", "An Eat combo of 40.", 20000),
				Bonus("extremevalue", "Extreme Value", "Eat and Destroy combos of 20.", 25000), Bonus("simplicity", "Simplicity", "Few donkeys.", 10000),
				Bonus("multiplicity", "Multiplicity", "30 donkeys or more.", 10000), Bonus("around", "Been Around", "Rode 3 cannons.", 5000),
				Bonus("highest", "Highest Point", "Points for the highest climb.", 0), Bonus("pacifist", "Pacifist", "Broke nothing.", 5000),
				Bonus("donkerexia", "Donkerexia", "Ate nothing.", 5000) };
			// RecordKeeper subscribes to the game channel in Start, so new-game and new-level
			// messages reset its records.
			new GameObject("RecordKeeper").AddComponent<RecordKeeper>();
		});
	}

	// Title: a camera that moves between three pages of menu items (TextMeshes with colliders, clicked through the camera).
	static void BuildTitle()
	{
		// The three pages sit 12 units apart on x, with How To at 12 and Options at -12. Each
		// target is at y 0.5 and z -10, so the camera starts on the main page facing items placed
		// at z 0.
		Transform main = Target("Camera Main Menu", 0), howTo = Target("Camera How To", 12), options = Target("Camera Options", -12);
		Cam(main.position);
		TitleSceneManager title = new GameObject("TitleSceneManager").AddComponent<TitleSceneManager>();
		title.cameraTargetMainMenu = main;
		title.cameraTargetHowTo = howTo;
		title.cameraTargetOptionsCredits = options;
		// These are blank textures that carry only a name.
		title.normalMenuItemTexture = new Texture2D(0, 0) { name = "menu_normal" };
		title.rollOverMenuItemTexture = new Texture2D(0, 0) { name = "menu_rollover" };
		MenuItemPlay play = Item("Play", 0, 2).AddComponent<MenuItemPlay>();
		// The blank bar sits on Play's spot with no text and no collider.
		play.loadingBlankBar = Item("Play Blank Bar", 0, 2, "", false).renderer;
		play.loadingText = LoadingBar("Play Loading", 1.8f, 2);
		Item("Sandbox", 0, 1.4f).AddComponent<MenuItemSandbox>().blankBar = Item("Sandbox Blank Bar", 0, 1.4f, "", false).renderer;
		Item("How To", 0, 0.8f).AddComponent<MenuItemHowTo>();
		Item("Options/Credits", 0, 0.2f).AddComponent<MenuItemOptionsCredits>();
		Item("Exit", 0, -0.4f).AddComponent<MenuItemExit>().blankBar = Item("Exit Blank Bar", 0, -0.4f, "", false).renderer;
		// An empty text leaves the TextMesh unset, yet the default click still gives this item a
		// collider.
		Item("LoggedInAs", 0, -1.6f, "").AddComponent<LoggedInAs>();
		Item("PropertyOf", 0, -2.2f, "", false).AddComponent<PropertyOf>();
		new GameObject("ShowVersion").AddComponent<ShowVersion>();
		Item("How To Play", 12, 2, "Arrows/WASD run, Space jumps, K kicks, R travels in time.", false);
		// Two objects are named Main Menu, this one at x 12 and another at x -12. Find picks
		// whichever the camera currently sees, so a click on Main Menu works from either page.
		Item("Main Menu", 12, -2).AddComponent<MenuItemMainMenu>();
		Item("Credits", -12, 2.6f, "A game about a donkey, tacos and time.", false);
		Audio("Music", EnumAudioOption.music, 1.4f);
		Audio("Effects", EnumAudioOption.effects, 0.8f);
		string[] qualities = { "Good", "Fast", "Beautiful" };
		for (int i = 0; i < qualities.Length; i++)
		{
			// Rows step down 0.6 from y 0.2: Good at 0.2, Fast at -0.4 and Beautiful at -1.0, each
			// underline 0.25 below its item. The names equal those given to QualityManager, whose
			// SetQualitySetting matches by exact name.
			MenuItemQuality q = Item(qualities[i], -12, 0.2f - 0.6f * i).AddComponent<MenuItemQuality>();
			q.qualityName = qualities[i];
			q.underlineRenderer = Item(qualities[i] + " Underline", -12, -0.05f - 0.6f * i, "", false).renderer;
		}
		Item("Main Menu", -12, -2).AddComponent<MenuItemMainMenu>();
		// The music clip is 120 s long and loops.
		Music("IntroMusic", "intro_music").AddComponent<IntroMusic>();
		GameObject sounds = new GameObject("MenuSounds");
		sounds.AddComponent<MenuSounds>().player = Sounds(sounds, "gameStart", "menuClicked", "menuSwish");
	}

	static void BuildAnimatics()
	{
		Cam(new Vector3(0, 1, -10));
		GameObject slide = Engine.Prefab("Slide");
		// The slide prefab gets a renderer here before AnimaticManager receives it.
		slide.AddComponent<Renderer>();
		AnimaticManager manager = new GameObject("AnimaticManager").AddComponent<AnimaticManager>();
		manager.fadeTime = 0.5f;
		manager.slidePrefab = slide;
		manager.text = Item("Caption", 0, -3, "", false).GetComponent<TextMesh>();
		manager.slides = new[] {
			Slide("A donkey. A very hungry donkey.", "heehaw"),
			Slide("The tacos were many, the time was short.", ""),
			Slide("So the donkey learned to travel in time.", "timewarp") };
		GameObject sounds = new GameObject("AnimaticSounds");
		// Its events are the two sound names the slides use.
		sounds.AddComponent<AnimaticSounds>().player = Sounds(sounds, "heehaw", "timewarp");
		Music("AnimaticMusic", "animatic_music").AddComponent<AnimaticMusic>();
	}

	static void BuildLoading()
	{
		Cam(new Vector3(0, 1, -10));
		LoadingSceneManager loading = new GameObject("LoadingSceneManager").AddComponent<LoadingSceneManager>();
		// Reads the level name from the Global made by BuildPersistent; without that Global,
		// Global.use is null and this line fails.
		loading.sceneToLoad = Global.use.levelGame;
		loading.loadingText = Item("Loading Message", 0, 1, "", false).GetComponent<TextMesh>();
	}

	// The named scene object that a click means: the one the main camera sees, else the first.
	public static GameObject Find(string name)
	{
		// Only active objects with exactly this name count.
		GameObject[] found = Engine.Objects().Where(g => g.active && g.name == name).ToArray();
		// In view means in front of the camera (z > 0) and inside the screen in pixels, edges
		// included. For example, on the How To page the camera is at x 12, so of the two Main Menu
		// items the one at x 12 is chosen. With none in view the first match is returned, and null
		// when nothing matches.
		return found.FirstOrDefault(g => { Vector3 p = ScreenPoint(g); return p.z > 0 && p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height; }) ?? found.FirstOrDefault();
	}

	// Screen point (pixels; z = depth) of an object's collider centre through the main camera.
	public static Vector3 ScreenPoint(GameObject g)
	{
		Camera cam = Camera.main;
		// Without a main camera the result is the zero vector, whose z of 0 makes Find treat the
		// object as out of view.
		if (!cam) return Vector3.zero;
		// Objects with a collider use the centre of its bounds; others use their position.
		Vector3 v = cam.WorldToViewportPoint(g.collider ? g.collider.bounds.center : g.transform.position);
		// Viewport 0..1 is scaled to pixels: (0.5, 0.25, 10) on an 800 by 600 screen gives (400,
		// 150, 10).
		return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
	}

	/// <summary>
	/// Clips are one second long unless a length is given; Music passes 120.
	/// </summary>
	public static AudioClip Clip(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }

	// A SoundPlayer whose events each play one blank clip named as the event.
	static SoundPlayer Sounds(GameObject g, params string[] events)
	{
		SoundPlayer player = g.AddComponent<SoundPlayer>();
		player.sounds = events.Select(n => new SoundEvent { name = n, clips = new[] { Clip(n) } }).ToArray();
		return player;
	}

	static Camera Cam(Vector3 position)
	{
		GameObject g = new GameObject("Main Camera");
		// Camera.main finds an enabled camera by this tag, so ScreenPoint and Find depend on it.
		g.tag = "MainCamera";
		g.transform.position = position;
		return g.AddComponent<Camera>();
	}

	static Transform Target(string name, float x)
	{
		Transform t = new GameObject(name).transform;
		// All targets share y 0.5 and z -10; only x differs.
		t.position = new Vector3(x, 0.5f, -10);
		return t;
	}

	// A menu item: a TextMesh with a renderer and, when clickable, a box collider.
	static GameObject Item(string name, float x, float y, string text = null, bool click = true)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<Renderer>();
		TextMesh mesh = g.AddComponent<TextMesh>();
		// null shows the name, an empty string leaves the text unset, and anything else is shown
		// as given: Item("Play", 0, 2) reads Play.
		if (text != "") mesh.text = text ?? name;
		// The 3 by 0.5 by 0.1 collider gives ScreenPoint its centre; items made with click false
		// have none.
		if (click) g.AddComponent<BoxCollider>().size = new Vector3(3, 0.5f, 0.1f);
		return g;
	}

	static Renderer LoadingBar(string name, float x, float y)
	{
		// The bar is an empty, unclickable item. Its digits hang under it as child TextMeshes
		// named after it, such as Play Loading Ones.
		GameObject g = Item(name, x, y, "", false);
		LoadingText bar = g.AddComponent<LoadingText>();
		bar.onesText = Digit(g, "Ones");
		bar.tenthsText = Digit(g, "Tenths");
		bar.hundredthsText = Digit(g, "Hundredths");
		// The caller gets the bar's renderer, while the LoadingText component stays on the bar
		// object.
		return g.renderer;
	}

	static TextMesh Digit(GameObject bar, string name)
	{
		GameObject g = new GameObject(bar.name + " " + name);
		g.transform.parent = bar.transform;
		return g.AddComponent<TextMesh>();
	}

	static void Audio(string name, EnumAudioOption option, float y)
	{
		MenuItemAudio item = Item(name, -12, y).AddComponent<MenuItemAudio>();
		item.audioOption = option;
		// The speaker sits 1.8 units left of its item on the Options page.
		item.speakerRenderer = Item(name + " Speaker", -13.8f, y, "", false).renderer;
		item.speakerOnMaterial = new Material { name = "speaker_on" };
		item.speakerOffMaterial = new Material { name = "speaker_off" };
	}

	static GameObject Music(string name, string clip)
	{
		GameObject g = new GameObject(name);
		AudioSource source = g.AddComponent<AudioSource>();
		source.clip = Clip(clip, 120);
		source.loop = true;
		return g;
	}

	static AnimaticSlide Slide(string caption, string sound)
	{
		// Each slide shows for 2.5 s while it drifts from x -0.3 to 0.3 and grows from 8 by 6 to
		// 8.5 by 6.4. Its image is a blank texture named after the caption.
		return new AnimaticSlide { caption = caption, image = new Texture2D(0, 0) { name = caption }, visibleTime = 2.5f, soundToPlay = sound,
			initialPosition = new Vector3(-0.3f, 1, 0), endingPosition = new Vector3(0.3f, 1, 0), initialScale = new Vector3(8, 6, 1), endingScale = new Vector3(8.5f, 6.4f, 1) };
	}

	static QualitySetting Quality(string name, int index, GraphicsTestResults results) { return new QualitySetting { name = name, qualityLevelIndex = index, testResults = results }; }
	static ScoreText Text(string type, string variant, string description) { return new ScoreText { type = type, variant = variant, description = description, extra = "" }; }
	static DataScoreBonus Bonus(string name, string display, string description, int points) { return new DataScoreBonus { name = name, display = display, description = description, points = points }; }
}
