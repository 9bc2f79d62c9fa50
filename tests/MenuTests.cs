/*
 * Drives the menu scenes frame by frame through Loop: each test starts with Scene.Begin, builds or
 * registers a scene, steps time, clicks GUI controls by label or texture, and asserts the loaded
 * scene name, saved picks and materials. The builders MainMenu and LevelSelect are passed to
 * Loop.Register, so a later Loop.Load of that name rebuilds the scene. Static fields carry picks
 * and the level number across loads. Each test ends with Scene.Clean, which fails it if any frame
 * logged an error.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashLoadsMainMenuAfterTwoSeconds()
	{
		Scene.Begin("MainMenu");
		Scene.Add<StartScreen>();
		// Twenty frames of 0.1 s reach two seconds without a load, and three more frames do load,
		// so the switch falls between 2 and 2.3 seconds.
		Loop.Run(2, 0.1f);
		Assert.Null(Application.loadedLevelName);
		Loop.Run(0.3f, 0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Scene.Clean();
	}

	/// <summary>
	/// Three materials per list give indices 0 to 2, which the "+" and "-" buttons wrap around.
	/// </summary>
	static MenuBackground MainMenu()
	{
		MenuBackground menu = Scene.Add<MenuBackground>();
		menu.onMainMenu = true;
		menu.bikeMaterials = GameplayScene.Materials(Color.red, Color.green, Color.white);
		menu.trackMaterials = GameplayScene.Materials(Color.red, Color.green, Color.white);
		menu.trackMat = new Material();
		menu.startMat = new Material();
		menu.playerT = GameplayScene.Rider(null).transform;
		menu.currentTrack = (GameObject)UnityEngine.Object.Instantiate(GameplayScene.Track("Track", 4, 100));
		return menu;
	}

	[Fact]
	public void MainMenuColoursAreCycledSavedAndReadBack()
	{
		Scene.Begin("MainMenu");
		// Saved before the menu exists: its first frame reads bike 2 and track 1.
		PlayerPrefs.SetInt("BikeColor", 2);
		PlayerPrefs.SetInt("TrackColor", 1);
		MenuBackground menu = MainMenu();
		Loop.Step(0.02f);
		// Kept before the clicks, so the later asserts check that these same renderers are
		// recoloured.
		Transform piece2 = menu.currentTrack.transform.FindChild("GridPiece2").GetChild(3);
		Transform piece3 = menu.currentTrack.transform.FindChild("GridPiece3").GetChild(3);
		Assert.Equal(2, MenuBackground.newBikeMat);
		Assert.All(menu.bikeMaterials, m => Assert.Equal(0.4f, m.color.a));
		Assert.Same(menu.bikeMaterials[2], menu.playerT.GetChild(0).renderer.material);
		Assert.Same(menu.startMat, piece2.GetChild(2).renderer.material);
		Assert.Same(menu.trackMaterials[1], piece3.GetChild(3).renderer.material);
		// Only the sum is checked, so any split of the amplifier between blue and green passes.
		Assert.Equal(2, CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier + CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier);
		Assert.Equal(0, CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier);

		Assert.True(Loop.Click("+", 0)); // bike: 2 wraps to 0
		Assert.True(Loop.Click("-", 1)); // track: 1 to 0
		Assert.True(Loop.Click("-", 1)); // track: 0 wraps to 2
		// One frame applies the clicked picks to the materials and the statics.
		Loop.Step(0.02f);
		Assert.Equal(0, MenuBackground.newBikeMat);
		Assert.Equal(2, MenuBackground.newTrackMat);
		// The new bike colour reaches child 1 as well as child 0, which was checked before.
		Assert.Same(menu.bikeMaterials[0], menu.playerT.GetChild(1).renderer.material);
		Assert.Same(menu.trackMaterials[2], piece2.GetChild(2).renderer.material);

		// The next start reads the saved picks back.
		Loop.Register("MainMenu", () => MainMenu());
		Loop.Load("MainMenu");
		Loop.Step(0.02f);
		Assert.Equal(0, MenuBackground.newBikeMat);
		Assert.Equal(2, MenuBackground.newTrackMat);
		Scene.Clean();
	}

	static Texture prev = new Texture(), next = new Texture(), single = new Texture(), multi = new Texture(), mainMenu = new Texture();

	/// <summary>
	/// The textures are kept in statics so tests can click the paging and mode buttons by image.
	/// </summary>
	static void LevelSelect()
	{
		ScalingDemo select = Scene.Add<ScalingDemo>();
		select.prevTex = prev;
		select.nextTex = next;
		select.singlePlyrTex = single;
		select.multiPlyrTex = multi;
		select.mainMenuTex = mainMenu;
	}

	[Fact]
	public void LevelSelectOpensUnlockedLevelsByPage()
	{
		// Registering the target scenes lets a level click load them.
		Scene.Begin("MainMenu", "GameplayLevel", "GameplayLevelMulti");
		Loop.Register("LevelSelect", LevelSelect);
		Loop.Load("LevelSelect");
		Loop.Step(0.02f);
		// LevelsCompleted defaults to 2: Level 1 alone is open.
		Assert.Equal(new[] { "Level 1", "<Locked>", "<Locked>", "<Locked>", "<Locked>", "<Locked>", "<Locked>", "<Locked>" }, Scene.Texts().FindAll(t => t != null));
		// Clicking a locked entry leaves the level select loaded.
		Assert.True(Loop.Click("<Locked>", 2));
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.True(Loop.Click("Level 1"));
		Assert.Equal("GameplayLevel", Application.loadedLevelName);

		// With 11, levels up to 10 open. Page 2 starts at Level 9, so a page holds 8 levels.
		PlayerPrefs.SetInt("LevelsCompleted", 11);
		Loop.Load("LevelSelect");
		Loop.Step(0.02f);
		// Prev does nothing on the first page.
		Assert.False(Loop.Click(prev));
		Assert.True(Loop.Click(next));
		Loop.Step(0.02f);
		Assert.Equal(new[] { "Level 9", "Level 10", "<Locked>" }, Scene.Texts().GetRange(0, 3));
		Assert.True(Loop.Click(prev));
		// Back on page 1, six Next clicks reach page 7. Next fails there, and page 7 is all
		// locked.
		for (int page = 1; page < 7; page++) Assert.True(Loop.Click(next));
		Loop.Step(0.02f);
		Assert.False(Loop.Click(next));
		Assert.Equal("<Locked>", Scene.Texts()[0]);
		// Five Prev clicks go from page 7 back to page 2, where Level 10 is.
		for (int page = 7; page > 2; page--) Loop.Click(prev);
		// After the single-player texture is clicked, a level opens the networked scene and sets
		// both level statics.
		Assert.True(Loop.Click(single));
		Assert.True(Loop.Click("Level 10"));
		Assert.Equal("GameplayLevelMulti", Application.loadedLevelName);
		Assert.Equal(10, ScalingDemo.currentLevel);
		Assert.Equal(10, OptionControlMenu.multiplayerLevelNum);

		Loop.Load("LevelSelect");
		Loop.Step(0.02f);
		Assert.True(Loop.Click(mainMenu));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Loop.Load("LevelSelect");
		// Escape pressed over two frames leaves for the main menu.
		Scene.Tap(KeyCode.Escape);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Scene.Clean();
	}

	[Fact]
	public void ProgressKeeperSurvivesLoadsAndReadsLevelsCompleted()
	{
		Scene.Begin("Next");
		LevelProgress keeper = Scene.Add<LevelProgress>();
		GameObject other = Scene.Make("Other");
		Loop.Step(0.02f);
		Assert.Equal(3, LevelProgress.levelsCompleted);
		Loop.Load("Next");
		// A destroyed UnityEngine.Object converts to false, so these show that the keeper survived
		// the load and the other object did not.
		Assert.True(keeper);
		Assert.False(other);
		Scene.Clean();
	}

	[Fact]
	public void DemoLauncherLoadsScenesOneAndTwo()
	{
		Scene.Begin();
		Loop.Register("Launcher", () => {
			Menu3 menu = Scene.Add<Menu3>();
			menu.button1 = new Rect(10, 10, 100, 30);
			menu.button2 = new Rect(10, 50, 100, 30);
		});
		Loop.Register("Demo 1", () => { });
		Loop.Register("Demo 2", () => { });
		// Scene.Begin registers nothing here, so index 0 is Launcher and the demos are 1 and 2, in
		// registration order.
		Loop.Load(0);
		Loop.Step(0.02f);
		Assert.True(Loop.Click("Start Demo 1"));
		Assert.Equal(1, Application.loadedLevel);
		Loop.Load(0);
		Loop.Step(0.02f);
		Assert.True(Loop.Click("Start Demo 2"));
		Assert.Equal(2, Application.loadedLevel);
		Scene.Clean();
	}
}
