/*
 * Plays the single-player race that GameplayScene.Build sets up. Ride steers at a fixed speed and
 * logs each change of the time and message texts. The tests then assert what the race shows at the
 * end: lap texts, the saved LevelsCompleted and BestLap values, the banner request and the
 * game-over buttons. They also check that pausing freezes time. Race resets the engine and sets
 * the level statics before loading, so the manager sees them on its first frame.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
	// The GameplayLevel scene as the example builds it: two tracks of six pieces 100 apart, so the
	// target time is 6-1 pieces × 2.5 = 12.5, rounded half to even to 12.
	static LevelManager Race(int level, int levelsCompleted, float recordLap = 0)
	{
		Scene.Begin("MainMenu");
		// A record above zero is saved first, so the race shows it as "Record Lap".
		if (recordLap > 0) PlayerPrefs.SetFloat("BestLap" + level, recordLap);
		Loop.Register("GameplayLevel", () => GameplayScene.Build(2, 6));
		ScalingDemo.currentLevel = level;
		ScalingDemo.levelsCompleted = levelsCompleted;
		OptionMenu.musicOn = 1;
		Loop.Load("GameplayLevel");
		Loop.Step(0.02f);
		return GameplayScene.Manager();
	}

	// Rides at the given speed for the given time or until the game-over menu; the rider cuts the
	// corners a little, so a lap is about 594 units. Returns the texts shown.
	static string Ride(float speed, float seconds)
	{
		// Each new text is appended followed by "|". A check such as "|Track Cleared|New Best Lap:
		// 12s|" therefore proves the two texts changed one right after the other.
		string shown = "|", time = null, message = null;
		LevelManager manager = GameplayScene.Manager();
		// Stops early once "Main Menu" shows, on the game-over or pause menu.
		for (int i = 0; i < seconds / 0.02f && !Scene.Texts().Contains("Main Menu"); i++)
		{
			GameplayScene.Steer(speed);
			Loop.Step(0.02f);
			if (time != manager.timeTextObj.guiText.text) shown += (time = manager.timeTextObj.guiText.text) + "|";
			if (message != manager.messageTextObj.guiText.text) shown += (message = manager.messageTextObj.guiText.text) + "|";
		}
		return shown;
	}

	[Fact]
	public void ClearedRaceUnlocksTheNextLevelAndSavesTheRecord()
	{
		LevelManager manager = Race(1, 2);
		Assert.Equal("Track 1", manager.messageTextObj.guiText.text);
		Assert.Equal("Target Time: 12s", manager.timeTextObj.guiText.text);
		AudioSource music = Camera.main.audio;
		Assert.True(music.isPlaying && music.clip.name.StartsWith("GameSoundtrack"));
		Assert.False(music.mute);

		// About 12.2 s a lap: rounded, it meets the target of 12.
		manager.trackMatColorV = 0.1f;
		string shown = Ride(48.7f, 3);
		// Bike alpha follows speed: 0.05 + 48.7 × 0.012 = 0.6344.
		Assert.Equal(0.05f + 48.7f * 0.012f, manager.bikeMaterials[0].color.a, 3);
		// The expected sum is 49 × 0.005 = 0.245.
		Assert.Equal(49 * 0.005f, manager.trackMat.color.b + manager.trackMat.color.g, 3);
		shown += Ride(48.7f, 60);
		Assert.Contains("|Boosts: 0|", shown);
		Assert.Contains("| Lap Time: 12s|", shown);
		Assert.Contains("|Final Lap|", shown);
		Assert.Contains("|Track Cleared|New Best Lap: 12s|", shown);
		// Clearing level 1 with 2 completed saves 3.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelsCompleted"));
		// The saved lap lies between 12 and 12.5, which displays as 12s.
		Assert.InRange(PlayerPrefs.GetFloat("BestLap1"), 12, 12.5f);
		Assert.NotNull(AdmobAd.Instance().LastBannerRequest);
		Assert.Equal("Best Lap: 12s", manager.timeTextObj.guiText.text);
		Assert.Equal("New Level Unlocked", manager.messageTextObj.guiText.text);
		Assert.Equal(new[] { "Next Track", "Play Again", "Main Menu" }, Scene.Texts());

		Assert.True(Loop.Click("Next Track"));
		Loop.Step(0.02f);
		Assert.Equal("Track 2", GameplayScene.Manager().messageTextObj.guiText.text);
		Scene.Clean();
	}

	[Fact]
	public void SlowRaceFailsAndShowsTheRecordLap()
	{
		LevelManager manager = Race(1, 2, 9.4f);
		// About 12.8 s a lap: rounded to 13, over the target of 12.
		string shown = Ride(46.4f, 60);
		Assert.Contains("|Record Lap: 9s|", shown);
		Assert.Contains("|Track Failed|", shown);
		Assert.DoesNotContain("New Best Lap", shown);
		// A failed race leaves LevelsCompleted unwritten, so it reads 0.
		Assert.Equal(0, PlayerPrefs.GetInt("LevelsCompleted"));
		Assert.Equal(9.4f, PlayerPrefs.GetFloat("BestLap1"));
		Assert.Equal("Best Lap: 13s", manager.timeTextObj.guiText.text);
		Assert.Equal(new[] { "Try Again", "Main Menu" }, Scene.Texts());
		// No pause over the game-over menu.
		Input.SetKey(KeyCode.Escape, true);
		// One frame with Escape held opens no pause, so the time scale stays 1.
		Loop.Step(0.02f);
		Input.SetKey(KeyCode.Escape, false);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Loop.Click("Main Menu"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Scene.Clean();
	}

	[Fact]
	public void ClearingTheLastTrackShowsWellDoneAndAReplayUnlocksNothing()
	{
		// Level 2 is the last of the two built tracks. Clearing it shows "Well Done!", makes no
		// banner request and raises 3 to 4.
		LevelManager manager = Race(2, 3);
		string shown = Ride(48.7f, 60);
		Assert.Contains("|Well Done!|", shown);
		Assert.Null(AdmobAd.Instance().LastBannerRequest);
		Assert.Equal(4, PlayerPrefs.GetInt("LevelsCompleted"));
		Assert.NotEqual("New Level Unlocked", manager.messageTextObj.guiText.text);
		Assert.Equal(new[] { "Play Again", "Main Menu" }, Scene.Texts());

		// Level 1 again, under its record: LevelsCompleted and the record stay as they were.
		manager = Race(1, 3, 9.4f);
		shown = Ride(48.7f, 60);
		Assert.Contains("|Track Cleared|", shown);
		Assert.DoesNotContain("New Best Lap", shown);
		// Race reset the engine, so 0 here means the replay saved nothing.
		Assert.Equal(0, PlayerPrefs.GetInt("LevelsCompleted"));
		Assert.Equal(9.4f, PlayerPrefs.GetFloat("BestLap1"));
		Scene.Clean();
	}

	[Fact]
	public void EscapePausesWithResumeRestartAndMainMenu()
	{
		LevelManager manager = Race(1, 2);
		Ride(48.7f, 5);
		// The time scale drops to 0, and a further second of frames moves neither Time.time nor
		// the rider.
		Scene.Tap(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		float time = Time.time;
		Vector3 at = manager.playerT.position;
		Loop.Run(1, 0.02f);
		Assert.Equal(time, Time.time);
		Assert.Equal(at, manager.playerT.position);
		Assert.Equal(new[] { "Resume", "Restart", "Main Menu" }, Scene.Texts());

		Assert.True(Loop.Click("Resume"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		// The pause buttons are gone only after the next frame.
		Loop.Step(0.02f);
		Assert.Empty(Scene.Texts());

		Scene.Tap(KeyCode.Escape);
		Assert.True(Loop.Click("Restart"));
		Loop.Step(0.02f);
		Assert.Equal(1, Time.timeScale);
		// Restart reloads the scene, so a new manager shows "Track 1".
		Assert.NotSame(manager, GameplayScene.Manager());
		Assert.Equal("Track 1", GameplayScene.Manager().messageTextObj.guiText.text);

		Scene.Tap(KeyCode.Escape);
		Assert.True(Loop.Click("Main Menu"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Leaving from the pause menu sets the time scale back to 1.
		Assert.Equal(1, Time.timeScale);
		Scene.Clean();
	}
}
