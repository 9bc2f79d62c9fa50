using UnityEngine;
using Xunit;

public class NetworkTests
{
	static Texture title = new Texture();
	static LevelManagerMulti current;
	static SpawnPlayers spawn;

	// The network player prefab: the bike (child 0), the marker others see (child 1), the owner's
	// camera (child 2) and the marker's particles (child 3).
	static GameObject NetPlayer()
	{
		GameObject root = Scene.Make("NetPlayer", null, typeof(NetworkView), typeof(SetupNetworkPlayer));
		root.tag = "NetPlayer";
		SetupNetworkPlayer setup = root.GetComponent<SetupNetworkPlayer>();
		setup.playerObj = GameplayScene.Rider(root.transform).transform;
		setup.markerObj = Scene.Make("Marker", root.transform).transform;
		Transform body = Scene.Make("MarkerBody", setup.markerObj, typeof(Renderer)).transform;
		Scene.Make("Ring1", body, typeof(Renderer));
		Scene.Make("Ring2", body, typeof(Renderer));
		setup.cameraObj = Scene.Make("Camera", root.transform, typeof(Camera)).transform;
		setup.markerPtcl = Scene.Make("Particles", root.transform, typeof(ParticleSystem)).transform;
		Scene.Make("Sparks1", setup.markerPtcl, typeof(ParticleSystem));
		Scene.Make("Sparks2", setup.markerPtcl, typeof(ParticleSystem));
		setup.bikeMats = GameplayScene.Materials(Color.red, Color.green);
		return Loop.Prefab(root);
	}

	// The GameplayLevelMulti scene: the level manager with its NetworkView (playerT unset: SetupLevel
	// finds the bike of the own NetPlayer), and the "BTMenu" object with the player prefab, two tracks
	// tagged "Track" and their start spots.
	static LevelManagerMulti Multi()
	{
		Scene.Make("Main Camera", null, typeof(Camera), typeof(AudioSource)).tag = "MainCamera";
		LevelManagerMulti m = current = (LevelManagerMulti)Scene.Make("LevelManager", null, typeof(LevelManagerMulti), typeof(NetworkView)).GetComponent(typeof(LevelManagerMulti));
		m.timeTextObj = GameplayScene.Text("TimeText");
		m.messageTextObj = GameplayScene.Text("MessageText");
		m.otherTextObj = GameplayScene.Text("OtherText");
		m.joystickBgd = GameplayScene.Joystick("JoystickBgd");
		m.joystickMtl = GameplayScene.Joystick("JoystickMtl");
		m.bikeMaterials = GameplayScene.Materials(Color.red, Color.green);
		m.trackMaterials = GameplayScene.Materials(Color.white, Color.magenta);
		m.startMat = new Material();
		m.cubePos1 = new Vector3[6];
		m.cubePos2 = new Vector3[6];
		m.titleTex = title;
		spawn = Scene.Add<SpawnPlayers>("Menu");
		spawn.tag = "BTMenu";
		spawn.connectedGameObject = NetPlayer();
		spawn.levelTracks = new[] { GameplayScene.Track("Track1", 6, 100), GameplayScene.Track("Track2", 6, 100) };
		foreach (GameObject track in spawn.levelTracks) track.tag = "Track";
		spawn.startSpots = new[] { spawn.levelTracks[0].transform.GetChild(6), spawn.levelTracks[1].transform.GetChild(6) };
		return m;
	}

	// Loads the networked race unconnected at the chosen level, where only "Host" and "Join" show, and
	// clicks one: the server (player 0, three connections) or a client (player 1).
	static LevelManagerMulti Load(string button, int level = 1)
	{
		Scene.Begin();
		OptionControlMenu.multiplayerLevelNum = level;
		GameplayScene.nextPiece = 2;
		Loop.Register("GameplayLevelMulti", () => Multi());
		Loop.Load("GameplayLevelMulti");
		Loop.Step(0.02f);
		Assert.Equal(new[] { "Host", "Join" }, Scene.Texts());
		Assert.Empty(GameObject.FindGameObjectsWithTag("Track"));
		Assert.True(Loop.Click(button));
		return current;
	}

	// Rides until the text says the race is over for this peer.
	static void RideToFinish(LevelManagerMulti m)
	{
		Transform track = GameObject.FindGameObjectWithTag("Track").transform;
		for (int i = 0; i < 4000 && m.timeTextObj.guiText.text != "Track Finished"; i++)
		{
			GameplayScene.Steer(m.playerT, track, 50);
			Loop.Step(0.02f);
		}
	}

	static int Sent(string name)
	{
		return Network.Sent.FindAll(c => c.name == name).Count;
	}

	// LevelManagerMulti.Update reads playerT every frame, and it is unset until SetupLevel finds the
	// own bike: those frames throw in Update, as in Unity. The NullReferenceExceptions of Update are
	// allowed (matched by method, not by line); any other error fails the test.
	static void Clean()
	{
		Loop.Errors.RemoveAll(e => e is System.NullReferenceException && e.TargetSite == typeof(LevelManagerMulti).GetMethod("Update"));
		Scene.Clean();
	}

	[Fact]
	public void ServerRunsTheRaceNamesTheWinnerAndOffersTheNextLevel()
	{
		ScalingDemo.levelsCompleted = 4;
		LevelManagerMulti m = Load("Host", 2);
		Assert.Equal(0, Time.timeScale);
		Transform track = GameObject.FindGameObjectWithTag("Track").transform;
		Assert.Equal("Track2(Clone)", track.name);
		Assert.Same(m.startMat, track.FindChild("GridPiece3").GetChild(3).GetChild(2).renderer.material);
		Assert.Same(m.trackMaterials[0], track.FindChild("GridPiece4").GetChild(3).GetChild(3).renderer.material);
		Assert.Single(GameObject.FindGameObjectsWithTag("NetPlayer"));
		Assert.Contains(Network.Buffered, c => c.name == "GetTrackNum"); // for clients joining later

		Loop.Step(0.02f);
		Assert.True(Loop.Click("Start Race"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Player 1", m.timeTextObj.guiText.text);
		Assert.Equal(3, Camera.main.audio.delay, 3);
		RideToFinish(m);
		Assert.Equal("Track Finished", m.timeTextObj.guiText.text);
		Assert.InRange(m.bestLap, 5, m.lapTime);
		Loop.Run(0.1f, 0.02f);
		Assert.Equal(" Player 1 Wins!", m.timeTextObj.guiText.text);

		Loop.Run(15, 0.02f);
		Assert.Equal(1, m.raceStarted);
		Assert.True(LevelVars.showingMenuc);
		Loop.Click("+");
		Loop.Click("+"); // levels on offer stop at levelsCompleted - 1 = 3
		Assert.Equal(3, OptionControlMenu.multiplayerLevelNum);
		for (int i = 0; i < 3; i++) Loop.Click("-"); // and at 1
		Assert.True(Loop.Click("Level 1"));
		Loop.Step(0.02f);
		Assert.True(SpawnPlayers.endLevel && SpawnPlayers.reinitLevel);
		Assert.Equal(1, Sent("SetStopTime"));
		Assert.Empty(Network.Sent.Find(c => c.name == "SetStopTime").args); // SetStopTime() takes none
		Assert.Empty(Network.Buffered); // removed before the reload
		Assert.NotSame(m, current);
		Loop.Step(0.02f); // the next round is spawned
		Assert.False(SpawnPlayers.endLevel || SpawnPlayers.reinitLevel);
		Assert.Equal("Track1(Clone)", GameObject.FindGameObjectWithTag("Track").name);
		Assert.Single(GameObject.FindGameObjectsWithTag("NetPlayer"));
		Assert.Equal(2, Sent("GetTrackNum"));
		Clean();
	}

	[Fact]
	public void FastestTotalWinsAndTheLevelChoiceComesFifteenSecondsLater()
	{
		LevelManagerMulti m = Load("Host");
		Loop.Step(0.02f);
		Loop.Click("Start Race");
		// Finishes reported by the clients, delivered by the host; a tie keeps the first.
		m.PlayerFinished(1, 40);
		m.PlayerFinished(2, 35);
		m.PlayerFinished(3, 35);
		Loop.Run(0.04f, 0.02f);
		Assert.Equal(" Player 3 Wins!", m.timeTextObj.guiText.text);
		Loop.Run(14.8f, 0.02f);
		Assert.DoesNotContain("-", Scene.Texts());
		Loop.Run(0.3f, 0.02f);
		Assert.Equal(new[] { "-", "+", "Level 1" }, Scene.Texts());
		Clean();
	}

	[Fact]
	public void RestartOnTheServerEndsTheRoundAndLateJoinersAreDropped()
	{
		LevelManagerMulti m = Load("Host");
		Loop.Step(0.02f);
		Loop.Click("Start Race");
		m.OnPlayerConnected(new NetworkPlayer(1));
		Assert.Empty(Network.Closed);
		LevelVars.serverPressedRestartc = true;
		Loop.Step(0.02f);
		Assert.True(LevelVars.pressedRestartOnce);
		Assert.Equal(1, Sent("PressedRestart"));
		Loop.Send("OnPlayerConnected", new NetworkPlayer(2));
		Assert.Equal(new NetworkPlayer(2), Network.Sent.FindLast(c => c.name == "ShowWaitMessage").target);
		Assert.Equal(new[] { new NetworkPlayer(2) }, Network.Closed);
		Loop.Run(2.1f, 0.02f);
		Assert.Equal(1, m.raceStarted);
		Clean();
	}

	[Fact]
	public void ClientSendsItsFinishToTheServerAndShowsTheTitle()
	{
		LevelManagerMulti m = Load("Join");
		Loop.Step(0.02f);
		Assert.True(Network.isClient);
		Assert.Empty(Scene.Texts());
		// SetupLevel before the own player exists returns at once (no freeze) and starts no race.
		Assert.True(System.Threading.Tasks.Task.Run(() => m.SetupLevel(4, new NetworkMessageInfo())).Wait(5000));
		Assert.Equal(0, m.raceStarted);
		// The server's track and RPCs, delivered by the host: sent half a second ago.
		Object.Instantiate(spawn.levelTracks[1]);
		m.GetTrackNum(1);
		Transform own = GameObject.FindGameObjectWithTag("NetPlayer").transform;
		Assert.Equal(spawn.startSpots[1].localPosition, own.position);
		m.SetupLevel(4, new NetworkMessageInfo { timestamp = Network.time - 0.5 });
		m.SetClientPlayerNumber(5);
		m.SetStartTime(0);
		Assert.Equal(2.5f, Camera.main.audio.delay, 3);
		Assert.Equal("GameSoundtrack4", Camera.main.audio.clip.name);
		Assert.Equal(1, LevelManagerMulti.myPlayerNum);
		Assert.Same(own.GetChild(0), m.playerT);
		RideToFinish(m);
		RPCCall finish = Network.Sent.Find(c => c.name == "PlayerFinished");
		Assert.Equal(RPCMode.Server, finish.target);
		Assert.Equal(1, finish.args[0]);
		Assert.InRange((float)finish.args[1], 15, 60);
		Assert.Equal(0, m.raceStarted);

		m.ShowWinner(1);
		m.SetEndLevel(0);
		Assert.True(SpawnPlayers.endLevel);
		Loop.Run(14.4f, 0.02f);
		Assert.Empty(Scene.Texts("Texture"));
		Loop.Run(0.2f, 0.02f);
		Assert.Same(title, GUI.Controls[0].image);
		Loop.Run(0.5f, 0.02f);
		Assert.NotSame(m, current);
		Assert.False(SpawnPlayers.endLevel);
		Assert.Same(title, GUI.Controls[0].image);

		// A late joiner is told to wait: the next start says so.
		current.ShowWaitMessage();
		Loop.Load("GameplayLevelMulti");
		Loop.Step(0.02f);
		Assert.Equal("wait for next level", current.timeTextObj.guiText.text);
		Clean();
	}

	[Fact]
	public void NetworkPlayerShowsItsOwnBikeAndOthersTheirMarker()
	{
		LevelManagerMulti m = Load("Host");
		GameObject prefab = spawn.connectedGameObject;
		MenuBackground.newBikeMat = 1; // before the spawned player starts
		SetupNetworkPlayer own = GameObject.FindGameObjectWithTag("NetPlayer").GetComponent<SetupNetworkPlayer>();
		SetupNetworkPlayer other = ((GameObject)Object.Instantiate(prefab)).GetComponent<SetupNetworkPlayer>();
		other.networkView.isMine = false;
		Loop.Step(0.02f);
		Assert.True(own.playerObj.gameObject.activeSelf && own.cameraObj.gameObject.activeSelf);
		Assert.False(own.markerObj.GetChild(0).renderer.enabled || own.markerPtcl.gameObject.activeSelf);
		Assert.Same(own.bikeMats[1], own.playerObj.GetChild(1).renderer.material);
		Assert.Equal(1, Network.Sent.Find(c => c.name == "SetMarkerColor").args[0]);
		Assert.False(other.playerObj.gameObject.activeSelf || other.cameraObj.gameObject.activeSelf);
		Assert.True(other.markerObj.gameObject.activeSelf);

		own.playerObj.position = new Vector3(5, 0, 7);
		Loop.Step(0.02f);
		Assert.Equal(new Vector3(5, 0, 7), own.markerObj.position);

		other.SetMarkerColor(0);
		other.SetMarkerColor(7); // no such colour: dropped
		Assert.Same(other.bikeMats[0], other.markerObj.GetChild(0).GetChild(1).renderer.material);
		Assert.True(other.ptclColorSet && other.markerPtcl.gameObject.activeSelf);
		Assert.Equal(Color.red, other.markerPtcl.GetChild(1).particleSystem.startColor);

		LevelManagerMulti.myPlayerNum = 2;
		Loop.Run(0.04f, 0.02f);
		Assert.Equal(1, Sent("SetServerPlayerTPlyrNbr")); // once, by the own copy alone
		other.SetServerPlayerTPlyrNbr(3);
		other.SetServerPlayerTPlyrNbr(9); // past the players: dropped
		Assert.Same(other.transform, LevelManagerMulti.playerTs[3]);
		Clean();
	}
}
