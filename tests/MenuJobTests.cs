/*
 * Checks the screens before play: the logos and the site list that gates login, login against the
 * portal and the title menu, the animatic and its loading screen, the portal requests at game
 * start, the quality options and sandbox access. Menu items are clicked as a player would, by
 * putting the mouse on the object's screen point and pressing for one frame; portal data is set on
 * the test player before StartGame so login reads it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuJobTests : GameTest
{
	// As Program.cs clicks: the mouse onto the object's screen point through the main camera, button down one frame, up the next.
	static void Click(string name, float after = 0.2f)
	{
		Vector3 p = Levels.ScreenPoint(Levels.Find(name));
		Input.mousePosition = new Vector3(p.x, p.y, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
		Engine.Run(after);
	}

	// The logos level: the persistent objects and SceneLogos with its two logos.
	static SceneLogos Logos(bool standalone, params string[] validUrls)
	{
		Levels.Register();
		Levels.BuildPersistent();
		// The standalone build target is set before the scene is built.
		if (standalone) Global.use.build = EnumBuildTarget.EvvivanStandalone;
		SceneLogos logos = null;
		Engine.Build(() =>
		{
			logos = new GameObject("Logos").AddComponent<SceneLogos>();
			logos.logoPartner = new GameObject("Partner").AddComponent<GUITexture>();
			logos.logoFlashbang = new GameObject("Flashbang").AddComponent<GUITexture>();
			logos.fadeFlashbangLogo = true;
			logos.validUrls = validUrls;
		});
		// Six seconds take both logos through their fades.
		Engine.Run(6f);
		return logos;
	}

	[Fact]
	public void LogosFadeAndAnUnlistedSiteGoesNoFurther()
	{
		// The only listed site is not the page address the harness sets, so no login is requested
		// and the title never loads.
		SceneLogos logos = Logos(false, "http://elsewhere.example/");
		Assert.True(logos.logoPartner.color.a <= 0 && logos.logoFlashbang.color.a <= 0);
		Assert.False(logos.logoFlashbang.enabled);
		Assert.Equal(0, Requests("player_login"));
		Assert.NotEqual("Title", Application.loadedLevelName);
	}

	[Fact]
	public void Login()
	{
		Portal.Player p = portal.Get(hash);
		p.subscriber = true;
		p.achievements[208] = 1;
		// The stored game data holds _games_played as 4, which the profile reads back.
		p.gameData = "_games_played{|}4{*}";
		StartGame();
		EvvivanProfile profile = Evvivan.use.profile;
		Assert.True(profile.online && profile.subscriber && !profile.purchased);
		Assert.Equal("Pancho", profile.name);
		Assert.Equal(4, profile.GetInt("_games_played", 0));
		Assert.Equal("208:1", EvvivanAchievements.instance.SaveAchievements());
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal("Logged in as Pancho. Click to change.", Find<TextMesh>("LoggedInAs").text);

		// After a rename on the portal, clicking the login line logs in a second time and updates
		// the text.
		p.name = "Pedro";
		Click("LoggedInAs");
		Assert.Equal(2, Requests("player_login"));
		Assert.Equal("Logged in as Pedro. Click to change.", Find<TextMesh>("LoggedInAs").text);
	}

	[Fact]
	public void Title()
	{
		StartGame();
		// While the animatic is half streamed, Play shows loading and stays on the title; once
		// streaming is done a second click loads it.
		Engine.streamProgress["Animatics"] = 0.5f;
		Click("Play");
		Assert.True(Find<Renderer>("Play Loading").enabled);
		Assert.Equal("Title", Application.loadedLevelName);
		Engine.streamProgress.Remove("Animatics");

		// How To pans the camera to x 12 and Main Menu back to 0; Exit does not quit here.
		Click("How To", 2f);
		Assert.Equal(12, Camera.main.transform.position.x, 1);
		Click("Main Menu", 2f);
		Assert.Equal(0, Camera.main.transform.position.x, 1);
		Click("Exit");
		Assert.False(Engine.quit);
		Click("Play");
		Assert.Equal("Animatics", Application.loadedLevelName);
	}

	[Fact]
	public void Animatic()
	{
		StartGame("Animatics");
		TextMesh caption = Find<TextMesh>("Caption");
		Assert.Equal("A donkey. A very hungry donkey.", caption.text);
		Engine.Run(2f);
		// Captions change on a timer; 6.5 s in, the animatic loads the game level in normal mode.
		Assert.Equal("The tacos were many, the time was short.", caption.text);
		Engine.Run(4.5f);
		Assert.Equal(Levels.game, Application.loadedLevelName);
		Assert.False(Global.use.isSandbox);

		Engine.LoadLevel("Animatics");
		// With the game level half streamed, clicking the caption moves to the loading level,
		// which shows 50% and goes on once streaming ends.
		Engine.streamProgress[Levels.game] = 0.5f;
		Engine.Run(0.5f);
		Click("Caption");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Loading... 50%", Find<TextMesh>("Loading Message").text);
		Engine.streamProgress.Remove(Levels.game);
		Engine.Run(0.1f);
		Assert.Equal(Levels.game, Application.loadedLevelName);
	}

	[Fact]
	public void PortalClient()
	{
		portal.Get(hash).gameData = "_games_played{|}4{*}";
		StartGame(Levels.game);
		// Entering the game level sends one game-begin request and receives a log id.
		Assert.Equal(1, Requests("player_game_begin"));
		Assert.Equal(1, portal.Get(hash).gamesBegun);
		Assert.True(Evvivan.use.gameLogID > 0);

		// Saving counts this game, so 4 becomes 5.
		Evvivan.use.SaveProfile();
		Engine.Step();
		Assert.Contains("_games_played{|}5{*}", portal.Get(hash).gameData);

		// Reporting the same achievement twice sends one request and shows its notice.
		EvvivanAchievements.instance.DidWithoutYield(208);
		EvvivanAchievements.instance.DidWithoutYield(208);
		Engine.Run(1f);
		Assert.Equal(1, Requests("player_achievement"));
		Assert.Contains("Bridge Builder (10 points)", GUI.shown);
		Assert.Equal(1, portal.Get(hash).achievements[208]);
	}

	[Fact]
	public void Quality()
	{
		StartGame();
		Click("Options/Credits", 2f);
		// Good is the quality in use at first, and Beautiful is greyed out.
		Assert.True(Find<Renderer>("Good Underline").enabled);
		Assert.Equal(Color.gray, Find<Renderer>("Beautiful").material.color);
		Click("Fast");
		Assert.Equal("Fast", QualityManager.instance.currentSetting.name);
		Assert.True(Find<Renderer>("Fast Underline").enabled);
		Assert.False(Find<Renderer>("Good Underline").enabled);

		// Under Fast the game level's blob shadow is off and its trigger removed.
		Engine.LoadLevel(Levels.game);
		Engine.Run(0.5f);
		Projector shadow = Find<Projector>("BlobShadow");
		Assert.False(shadow.enabled);
		Assert.Null(shadow.GetComponent<ProjectorTrigger>());
	}

	[Fact]
	public void LicenceKeepsTheLogosWithoutAnOrderFile()
	{
		// A standalone build whose data folder holds no order file keeps the partner logo at half
		// alpha and goes no further.
		Application.platform = RuntimePlatform.WindowsPlayer;
		Application.dataPath = Path.Combine(Path.GetTempPath(), "no-order-" + Guid.NewGuid().ToString("N"));
		SceneLogos logos = Logos(true);
		Assert.Equal(0.5f, logos.logoPartner.color.a);
		Assert.Equal(0, Requests("player_login"));
		Assert.NotEqual("Title", Application.loadedLevelName);
	}

	[Fact]
	public void SandboxOnlyForABuyer()
	{
		StartGame();
		// Sandbox stays disabled until the player has purchased; clicking the login line again
		// reloads the profile and enables it.
		Assert.False(Find<Renderer>("Sandbox").enabled);
		Click("Sandbox");
		Assert.Equal("Title", Application.loadedLevelName);

		portal.Get(hash).purchased = true;
		Click("LoggedInAs");
		Assert.True(Find<Renderer>("Sandbox").enabled);
		Click("Sandbox");
		Assert.Equal(Levels.game, Application.loadedLevelName);
		Assert.True(Global.use.isSandbox);
	}
}
