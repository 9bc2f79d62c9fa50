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
		Loop.Run(2, 0.1f);
		Assert.Null(Application.loadedLevelName);
		Loop.Run(0.3f, 0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Scene.Clean();
	}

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
		PlayerPrefs.SetInt("BikeColor", 2);
		PlayerPrefs.SetInt("TrackColor", 1);
		MenuBackground menu = MainMenu();
		Loop.Step(0.02f);
		Transform piece2 = menu.currentTrack.transform.FindChild("GridPiece2").GetChild(3);
		Transform piece3 = menu.currentTrack.transform.FindChild("GridPiece3").GetChild(3);
		Assert.Equal(2, MenuBackground.newBikeMat);
		Assert.All(menu.bikeMaterials, m => Assert.Equal(0.4f, m.color.a));
		Assert.Same(menu.bikeMaterials[2], menu.playerT.GetChild(0).renderer.material);
		Assert.Same(menu.startMat, piece2.GetChild(2).renderer.material);
		Assert.Same(menu.trackMaterials[1], piece3.GetChild(3).renderer.material);
		Assert.Equal(2, CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier + CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier);
		Assert.Equal(0, CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier);

		Assert.True(Loop.Click("+", 0)); // bike: 2 wraps to 0
		Assert.True(Loop.Click("-", 1)); // track: 1 to 0
		Assert.True(Loop.Click("-", 1)); // track: 0 wraps to 2
		Loop.Step(0.02f);
		Assert.Equal(0, MenuBackground.newBikeMat);
		Assert.Equal(2, MenuBackground.newTrackMat);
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
}
