/*
 * Runs a networked multi-lap race on a track whose children are numbered GridPiece objects. The
 * server's Start Race button sends buffered RPCs that set up every peer: SetupLevel finds the
 * local bike, reads two checkpoint positions per grid piece and sets raceStarted to 2, and
 * SetStartTime unfreezes time. While racing, Update moves currentPiece forward as the bike nears
 * both checkpoints of the next piece and counts laps, then reports the total time to the server
 * through PlayerFinished. The server keeps the lowest total and broadcasts ShowWinner. A winner
 * text ending in "!" or a restart arms stopTime with lastPlyrDone, after which clients reload the
 * scene and the server shows its level chooser.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelManagerMulti : MonoBehaviour {
	public GameObject[] levelTracks;
	public static Int32 currentLevel;
	/// <summary>
	/// Static, so it outlives scene reloads; shown to the player as myPlayerNum+1 and sent to the
	/// server when this peer finishes.
	/// </summary>
	public static Int32 myPlayerNum;
	public Transform playerT;
	/// <summary>
	/// Index of the last grid piece whose two checkpoints were both reached; 2 marks the start
	/// line, and it wraps to 0 after maxPiece.
	/// </summary>
	public Int32 currentPiece;
	public Int32 currentLap;
	public float lapTime;
	public float bestLap;
	float recordLap;
	public Transform timeTextObj;
	public Transform messageTextObj;
	public Transform otherTextObj;
	public Material startMat;
	public Material trackMat;
	public Texture startTex;
	public Texture resumeTex;
	public Texture quitTex;
	public Texture retryTex;
	public GUISkin MenuGUISkin;
	public Material[] bikeMaterials;
	public Int32 bikeMaterial;
	public Material playerMaterial;
	public Material[] trackMaterials;
	public Int32 trackMaterial;
	bool levelCleared = false;
	Int32 gamePaused;
	bool newLevelUnlocked;
	bool newLapRecord;
	bool gameOverMenu;
	public Transform joystickMtl;
	public Transform joystickBgd;
	float startTime;
	public Transform startPoint;
	public Int32 testCurrentLevel;
	/// <summary>
	/// With 3, the race runs from piece 2 on lap 0 to piece 2 on lap 3, which is three full
	/// circuits.
	/// </summary>
	public static Int32 maxLaps = 3;
	public GameObject currentTrack;
	/// <summary>
	/// Set in SetupLevel to the track's child count minus 3; this is the highest piece index before
	/// the lap wraps.
	/// </summary>
	Int32 maxPiece;
	Int32 previousLap;
	float stopTime;
	public float trackMatColorV = 58;
	/// <summary>
	/// Index i holds a checkpoint of GridPiece(i+1); the array must have at least one entry per
	/// GridPiece child or SetupLevel throws.
	/// </summary>
	public Vector3[] cubePos1;
	public Vector3[] cubePos2;
	Int32 whichCube = -1;
	Int32 cubes = 0;
	bool passedCube1 = false;
	bool passedCube2 = false;
	float targetTime = 40;
	bool isGameOver = false;
	float myCurrentSpeed, myCurrentSpeed_tmp;
	Int32 RGorB = 0;
	float origAlpha = 96;
	Int32 lapLevel = 0;
	/// <summary>
	/// Race state: 0 waits for Start Race, 2 is racing, 3 and 4 announce the winner, and 1 shows
	/// the server's level chooser.
	/// </summary>
	public Int32 raceStarted;

	float totalTime;
	/// <summary>
	/// Update clears this every frame; SetupLevel and GetPlayerNbrFromServer raise it when the
	/// server hands out player numbers.
	/// </summary>
	Int32 playerCnt;
	public static Transform[] playerTs;
	public float[] playerTimes;
	Int32[] playerNbrs;
	Int32 tmpWinner;
	Int32 playersDone;
	Int32 theWinner;
	/// <summary>
	/// Starting value that any real total time beats, so the first finisher becomes theWinner.
	/// </summary>
	float bestTotalTime = 10000;
	bool winnerPicked = false;
	Int32 myLevelPrefix;
	public static Int32 playerCount;
	public bool restartLevel;
	GameObject levelTrack;
	bool justFinished;
	bool doServerRestart;
	bool tmpEndsWith;
	/// <summary>
	/// Once true, reaching stopTime ends the race scene, and OnPlayerConnected turns away new
	/// connections.
	/// </summary>
	bool lastPlyrDone;
	public Texture titleTex;
	Int32[] plyrBikeMats;
	public static bool showWaitMessage;
	bool trackColored;
	GameObject tmpMarkerT;
	public GameObject glowBoxPrfb;
	Transform glowBoxT;
	Transform[] glowBoxTs;
	bool bikeColored;
	public static bool showBackdrop;
	
	public virtual void Start()
	{
		// Physics and timing stay frozen until SetStartTime sets the scale back to 1.
		Time.timeScale = 0;
		// One slot per player number: the server (0) and each connection the host allows.
		playerTs = new Transform[(FindObjectOfType(typeof(SpawnPlayers)) as SpawnPlayers).connections + 1];
		doServerRestart = false;
		restartLevel = false;
		raceStarted = 0;
		playersDone = 0;
		winnerPicked = false;
		stopTime = 0;
		bestTotalTime = 10000;
		currentLap = 0;
		justFinished = false;
		tmpEndsWith = false;
		lastPlyrDone = false;
		timeTextObj.guiText.text = string.Empty;
		bikeMaterial = MenuBackground.newBikeMat;
		trackColored = false;
		bikeColored = false;
		// These are shared material assets, so the 0.4 alpha shows on every renderer that uses
		// them.
		foreach (Material mat in bikeMaterials) {
			Color matColor = mat.color;
			matColor.a = 0.4f;
			mat.color = matColor;
		}
		// A refused connection gets ShowWaitMessage; the static flag survives the reload, so the
		// message shows once.
		if (showWaitMessage) {
			showWaitMessage = false;
			timeTextObj.guiText.text = "wait for next level";
		}
	}
	
	public virtual void Update()
	{
		// The track may appear after Start, so this is checked every frame until the first object
		// tagged Track exists.
		if (!trackColored) 
			if (GameObject.FindGameObjectsWithTag("Track").Length > 0) {
				trackColored = true;
				ColorTrack();
			}
		
		// The server's restart waits 2 s, and the other peers wait 0.5 s through PressedRestart.
		if (LevelVars.serverPressedRestartc) {
			LevelVars.serverPressedRestartc = false;
			lastPlyrDone = true;
			stopTime = (float)(Network.time+2);
			LevelVars.pressedRestartOnce = true;
			networkView.RPC("PressedRestart",RPCMode.Others);
		}
		
		myCurrentSpeed = (playerT.GetComponent(typeof(CarControleScript)) as CarControleScript).currentSpeed;
		
		// Alpha rises with speed and stops at 0.4: at 10 units/s it is 0.05+0.12=0.17, and the cap
		// is reached near 29.2 units/s.
		if (0.05+playerT.rigidbody.velocity.magnitude*0.012 <= 0.4) {
			Color tmpColor = bikeMaterials[bikeMaterial].color;
			tmpColor.a = (0.05f+playerT.rigidbody.velocity.magnitude*0.012f);
			bikeMaterials[bikeMaterial].color = tmpColor;
		} else {	
			Color tmpColor = bikeMaterials[bikeMaterial].color;
			tmpColor.a = 0.4f;
			bikeMaterials[bikeMaterial].color = tmpColor;
		}
		
		playerCnt = 0;
		
		// Set by the Level button in OnGUI; buffered RPCs are removed first so the reloaded scene
		// does not replay the old race.
		if (doServerRestart && Network.time > stopTime && Network.isServer) {
			doServerRestart = false;
			stopTime = (float)Network.time;
			SpawnPlayers.reinitLevel = true;
			Network.RemoveRPCs(Network.player);
			Application.LoadLevel(Application.loadedLevel);
		}

		// Only the winner text from ShowWinner ends in "!", so this starts the 15 s countdown to
		// the end of the race.
		tmpEndsWith = timeTextObj.guiText.text.EndsWith("!");
		if (tmpEndsWith && !lastPlyrDone) {
			lastPlyrDone = true;
			stopTime = (float)(Network.time+15);
		}
		
		// After the countdown the server opens the level chooser, while a client destroys its own
		// player object and reloads with the backdrop shown.
		if (Network.time > stopTime && lastPlyrDone) {
			justFinished = false;
			if (Network.isServer)
				raceStarted = 1;
			else {
				Network.Destroy(playerT.parent.gameObject);
				showBackdrop = true;
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		
		if (raceStarted == 3 && Network.isServer) {
			timeTextObj.guiText.color = Color.green;
			raceStarted = 4;
		}

		// The state stays 4 until the countdown sets it to 1, so ShowWinner is sent every frame
		// until then.
		if (raceStarted == 4 && Network.isServer) {
			networkView.RPC("ShowWinner",RPCMode.All,theWinner);
			justFinished = true;
		}

		if (raceStarted == 2) {
			
			otherTextObj.guiText.text = string.Empty;
			
			myCurrentSpeed = (playerT.GetComponent(typeof(CarControleScript)) as CarControleScript).currentSpeed;
			// Before the last piece, both checkpoints of the next piece must be reached, in any
			// order and on any frames, to move on.
			if (currentPiece<maxPiece) {
				//* check cube positions
				if (!passedCube1)
					if ((Vector3.Distance(playerT.position,cubePos1[currentPiece+1]))<50)
						passedCube1 = true;
				if (!passedCube2)
					if ((Vector3.Distance(playerT.position,cubePos2[currentPiece+1]))<40)
						passedCube2 = true;
				
				if (passedCube1 && passedCube2) {
					passedCube1 = false;
					passedCube2 = false;
					//* check current piece and lap
					currentPiece++;
					// First crossing of the start line on lap 0 clears bestLap and the texts; lap
					// timing started in SetupLevel and SetStartTime.
					if (currentPiece==2 && currentLap==0) { //* starting collider beginning lap 1
						bestLap = 0;
						timeTextObj.guiText.text = string.Empty;
						messageTextObj.guiText.text = string.Empty;
					} else if ((currentPiece>=2 && currentPiece!=4 && currentPiece!=6) && currentLap>=maxLaps) { //* passed starting checkpoint while on lap 3
						if (stopTime==0) {
							lapTime = (float)(Network.time - startTime);
							
							//* check best lap time
							totalTime+=lapTime;
							if (lapTime<bestLap) bestLap = lapTime;
							
							justFinished = true;
							// The server records itself as player 0 directly; a client reports to
							// the server and sets raceStarted and currentLap to 0, so its
							// checkpoint tracking stops.
							if (Network.isServer) {
								stopTime=(float)(Network.time+15);
								PlayerFinished(0,totalTime);
							} else {
								stopTime=(float)(Network.time+15);
								networkView.RPC("PlayerFinished",RPCMode.Server,myPlayerNum,totalTime);
								raceStarted=0;
								currentLap=0;
							}
							timeTextObj.guiText.color = Color.green;
							timeTextObj.guiText.text = "Track Finished";
						}
					} else if (currentPiece==2 && currentLap>0) { //* passed starting checkpoint - transition from lap 1
						lapTime = (float)(Network.time - startTime);
						startTime = (float)Network.time;
						totalTime+=lapTime;
						
						//* check best lap time
						if (bestLap==0) bestLap = lapTime;
						else if (lapTime<bestLap) bestLap = lapTime;
						
						timeTextObj.guiText.text = " Lap Time: "+Mathf.Round(lapTime)+"s";
					} else if (currentPiece==4 && currentLap==maxLaps-1) { //* final straight lap 2
						timeTextObj.guiText.color = Color.green;
						timeTextObj.guiText.text = "Final Lap";
					} else if (currentPiece==4 && currentLap<maxLaps-1) {
						timeTextObj.guiText.text = string.Empty;
					} else if (currentPiece==6) {
						timeTextObj.guiText.text = string.Empty;
					}
				}
			} else { //* loop gridpieces
				//* check cube positions
				if (!passedCube1)
					if ((Vector3.Distance(playerT.position,cubePos1[currentPiece]))<50) 
						passedCube1 = true;
				if (!passedCube2)
					if ((Vector3.Distance(playerT.position,cubePos2[currentPiece]))<40)
						passedCube2 = true;
				
				//* check current piece and lap - move to next lap and increment counter					
				if (passedCube1 && passedCube2) {
					passedCube1 = false;
					passedCube2 = false;
					currentPiece = 0;
					currentLap++;
				}
			}
		
			myCurrentSpeed_tmp = myCurrentSpeed;
		}
		
		// Because playerCnt was cleared this frame, this fires once the server has seen any
		// finisher, and winnerPicked makes it happen once.
		if (raceStarted==2 && playersDone>playerCnt && Network.isServer && !winnerPicked) {
			raceStarted = 3;
			winnerPicked = true;
		}
	}
	
	 
	
	
	public virtual void OnGUI()
	{
		if (Network.isServer) {
			GUI.skin = MenuGUISkin;
			if (raceStarted==0) {
				// Sizes follow screen height: at 1080 the button is 450 wide, and x subtracts half
				// of that to center it.
				if (GUI.Button(new Rect((Screen.width/2)-(Screen.height/4.8f),(Screen.height/4f)*2+(Screen.height/24),(Screen.height/2.4f),(Screen.height/12)),"Start Race")) {
					networkView.RPC("SetPlayerT",RPCMode.AllBuffered);
					// The integer overload excludes the upper bound, so song numbers run from 1 to
					// 10.
					networkView.RPC("SetupLevel",RPCMode.AllBuffered,UnityEngine.Random.RandomRange(1,11));
					// The receivers ignore startTime and take their own Network.time.
					networkView.RPC("SetStartTime",RPCMode.AllBuffered,startTime);
				}
			} else if (raceStarted==1) {
				LevelVars.showingMenuc = true;
				if (GUI.Button(new Rect((Screen.width/2)-(Screen.height/2.4f),(Screen.height/4f)*2+(Screen.height/12),(Screen.height/4.8f),(Screen.height/12)),"-")) {
					// The level number stays between 1 and the smaller of levelsCompleted-1 and
					// 56; with 10 levels completed, the highest is 9.
					if (OptionControlMenu.multiplayerLevelNum>1) OptionControlMenu.multiplayerLevelNum--;
				}
				if (GUI.Button(new Rect((Screen.width/2)+(Screen.height/4.8f),(Screen.height/4f)*2+(Screen.height/12),(Screen.height/4.8f),(Screen.height/12)),"+")) {
					if (OptionControlMenu.multiplayerLevelNum<(ScalingDemo.levelsCompleted-1) && OptionControlMenu.multiplayerLevelNum<56) OptionControlMenu.multiplayerLevelNum++;
				}
				// Picking the level ends the race for everyone; setting stopTime to now makes the
				// next Update reload the scene.
				if (GUI.Button(new Rect((Screen.width/2)-(Screen.height/4.8f),(Screen.height/4f)*2+(Screen.height/12),(Screen.height/2.4f),(Screen.height/12)),"Level "+OptionControlMenu.multiplayerLevelNum)) {
					raceStarted = 0;
					SpawnPlayers.endLevel = true;
					networkView.RPC("SetEndLevel",RPCMode.OthersBuffered,0);
					networkView.RPC("SetStopTime",RPCMode.OthersBuffered);
					
					stopTime=(float)Network.time;
					doServerRestart = true;
				}
			}
		}
		
		//* show title
		if (Network.isClient)
			if ((Network.time > stopTime-0.5f && lastPlyrDone) || showBackdrop)
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),titleTex);
		
	}
	[RPC]
	public virtual void SetupLevel(Int32 tmpSongNumber, NetworkMessageInfo myInfo)
	{
		// Re-arms the one-time finish check in Update.
		stopTime = 0;
		messageTextObj.guiText.color = Color.green;
		// Looks once for the locally owned NetPlayer (its first child is the bike transform): an RPC
		// runs on the main thread, so waiting here would freeze the game. Without it no race starts.
		if (!playerT) {
			foreach (GameObject netPlayer in GameObject.FindGameObjectsWithTag("NetPlayer")) {
				if (netPlayer.networkView.isMine) playerT = netPlayer.transform.GetChild(0);
			}
		}
		if (!playerT) return;
		
		joystickBgd.guiTexture.color = bikeMaterials[bikeMaterial].color;
		joystickMtl.guiTexture.color = bikeMaterials[bikeMaterial].color;
		origAlpha = bikeMaterials[bikeMaterial].color.a;
		currentLap = 0;
		isGameOver = false;
		currentTrack = GameObject.FindGameObjectWithTag("Track");
		// A track with 12 children gives maxPiece 9 and targetTime 22.5.
		maxPiece = currentTrack.transform.childCount-3;
		targetTime = maxPiece*2.5f;
		// Each GridPiece's fourth child holds the checkpoint cubes at children 0 and 1; ColorTrack
		// paints children 2 and 3.
		for (Int32 i = 0; i<currentTrack.transform.childCount-1; i++) {
			cubePos1[i] = currentTrack.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(0).position;
			cubePos2[i] = currentTrack.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(1).position;
		}
		
		// The receiver ignores the number it is sent and takes its own from Network.player.
		if (Network.isServer)
			networkView.RPC("SetClientPlayerNumber",RPCMode.OthersBuffered,++playerCnt);
		
		startTime = (float)Network.time;
		raceStarted=2;
		timeTextObj.guiText.text = "Player "+(myPlayerNum+1);
		if (OptionMenu.musicOn==1) {
			Camera.main.audio.clip = Resources.Load("GameSoundtrack"+tmpSongNumber) as AudioClip;
			Camera.main.audio.mute = false;
			// Subtracting the message delay lines the music up across peers: a message sent 0.2 s
			// ago plays after 2.8 s.
			Camera.main.audio.PlayDelayed((float)(3.0f-(Network.time-myInfo.timestamp)));
		} else Camera.main.audio.mute = true;
		showBackdrop = false;
	}
	
	
	[RPC]
	public virtual void GetMyPlayerNumber(NetworkViewID newPlayer)
	{
		// The received view ID is not used; the server replies only to this player.
		networkView.RPC("GetPlayerNbrFromServer",RPCMode.Server,Network.player);
	}
	
	
	[RPC]
	public virtual void SetClientPlayerNumber(Int32 newPlayerNum)
	{
		// The number comes from this peer's NetworkPlayer string, not from the argument; timing
		// totals are set to zero for the new race.
		myPlayerNum = UnityScript.Lang.UnityBuiltins.parseInt((Network.player).ToString());
		lapTime = 0;
		totalTime = 0;
	}
	
	[RPC]
	public virtual void GetPlayerNbrFromServer(NetworkPlayer player)
	{
		if (Network.isServer)
			networkView.RPC("SetClientPlayerNumber",player,++playerCnt);
	}
	
	
	[RPC]
	public virtual void SetServerPlayerNumber(Int32 newPlayerNum)
	{
		// Numbers outside the array, or a missing array, are ignored.
		if (playerNbrs == null || newPlayerNum < 0 || newPlayerNum >= playerNbrs.Length)
			return;
		playerNbrs[newPlayerNum] = newPlayerNum;
	}
	[RPC]
	public virtual void PlayerFinished(Int32 tmpPlayerNum, float tmpTotalTime)
	{
		playersDone++;
		// The comparison is strict, so on a tie the earlier finisher stays the winner.
		if (tmpTotalTime<bestTotalTime) {
			bestTotalTime = tmpTotalTime;
			theWinner = tmpPlayerNum;
		} 
		
		if (playersDone>playerCnt)
			raceStarted = 2;
	}
	
	public virtual void PickWinner()
	{
		otherTextObj.guiText.color = Color.magenta;
	}
	[RPC]
	public virtual void ShowWinner(Int32 tmpWinnerNum)
	{
		timeTextObj.guiText.color = Color.green;
		// The trailing "!" is what Update watches for to start the end-of-race countdown.
		timeTextObj.guiText.text = " Player "+(tmpWinnerNum+1)+" Wins!";
	}
	[RPC]
	public virtual void SetStartTime(float tmpStartTime) {
		Time.timeScale = 1;
		// Each peer starts lap timing from its own network clock.
		startTime = (float)Network.time;
	}
	
	[RPC]
	public virtual void SetBikeGlow(float glowAlpha) {
		Color tmpColor = bikeMaterials[bikeMaterial].color;
		
		tmpColor.a = glowAlpha;
		bikeMaterials[bikeMaterial].color = tmpColor;
	}
	
	[RPC]
	public virtual void StartNewGame() {
		if (Network.isServer) {
			// The menu counts levels from 1 and the arrays from 0, so the value is shifted and
			// kept at 0 or above.
			Int32 number = OptionControlMenu.multiplayerLevelNum-1;
			if (number<0) number=0;
			SpawnPlayers spawnPlayers = GameObject.FindGameObjectWithTag("BTMenu").GetComponent(typeof(SpawnPlayers)) as SpawnPlayers;
			levelTrack = spawnPlayers.levelTracks[number];
			Transform startSpot = spawnPlayers.startSpots[number];
			Network.Instantiate(levelTrack,Vector3.zero,Quaternion.identity,0);
			
			ColorTrack();
			
			// The start spot's local position is used as a world position.
			Network.Instantiate(spawnPlayers.connectedGameObject,startSpot.localPosition,startSpot.rotation,0);
			// Buffered, so clients that connect later also spawn at this level's start.
			networkView.RPC("GetTrackNum",RPCMode.OthersBuffered,number);
		}
	}
	
	[RPC]
	public virtual void GetTrackNum(Int32 number)
	{
		// The server has spawned level number's track: a client spawns its own player at that
		// level's start spot, as StartNewGame does for the server.
		if (Network.isClient) {
			SpawnPlayers spawnPlayers = GameObject.FindGameObjectWithTag("BTMenu").GetComponent(typeof(SpawnPlayers)) as SpawnPlayers;
			Transform startSpot = spawnPlayers.startSpots[number];
			Network.Instantiate(spawnPlayers.connectedGameObject,startSpot.localPosition,startSpot.rotation,0);
		}
	}
	
	[RPC]
	public virtual void SetEndLevel(Int32 tmpEndLevel)
	{
		// The argument is not used.
		SpawnPlayers.endLevel = true;
	}
	
	public virtual void ColorTrack()
	    {
	        GameObject track = GameObject.FindGameObjectWithTag("Track");
	        trackMat = trackMaterials[MenuBackground.newTrackMat];
	        for (Int32 i = 0; i<track.transform.childCount-1;i++) {
	            // GridPiece3 holds the checkpoints at index 2, whose crossing sets currentPiece to
	            // 2, so the start line gets startMat.
	            if (i==2) {
	                track.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(2).renderer.material = startMat;
	                track.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(3).renderer.material = startMat;
	            } else {
	                track.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(2).renderer.material = trackMat;
	                track.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(3).renderer.material = trackMat;
	            }
	        }
	        showBackdrop = false;
	    }

	[RPC]
	public virtual void RemovePlayer()
	{
		// A client only drops its buffered RPCs, while the server also destroys the track and its
		// own bike.
		if (Network.isClient)
			Network.RemoveRPCs(Network.player);
		if (Network.isServer) {
			Network.Destroy(currentTrack);
			Network.RemoveRPCs(Network.player);
			Network.Destroy(playerT.gameObject);
		}
		
	}
	
	[RPC]
	public virtual void ReloadLevel()
	{
		if (Network.isClient)
			restartLevel = true;
	}
	
	[RPC]
	public virtual void RemoveAllGameObjects()
	{
		Network.DestroyPlayerObjects(Network.player);
		
		// The parent objects are destroyed locally after the network-owned objects are removed.
		if (playerT && playerT.parent)
			Destroy(playerT.parent.gameObject);
		if (currentTrack && currentTrack.transform.parent)
			Destroy(currentTrack.transform.parent.gameObject);
	}
	
	[RPC]
	public virtual void SetRaceStarted()
	{
		raceStarted = 0;
	}
	[RPC]
	public virtual void SetStopTime()
	{
		showBackdrop = false;
		restartLevel = true;
		stopTime = (float)Network.time;
	}
	
	[RPC]
	public virtual void SendPlayerNbr(Int32 tmp_PlyrNbr)
	{
		// Only a peer that still has player number 0 takes the sent number.
		if (myPlayerNum==0)
			myPlayerNum = tmp_PlyrNbr;
	}
	
	public virtual void OnPlayerConnected(NetworkPlayer tmpPlayer)
	    {
	        // After the race has finished, a new connection is told to wait and then dropped
	        // without a disconnect notification.
	        if (lastPlyrDone) {
	            networkView.RPC("ShowWaitMessage",tmpPlayer);
	            Network.CloseConnection(tmpPlayer, false);
	        }
	    }

	[RPC]
	public virtual void ShowWaitMessage()
	{
		showWaitMessage = true;
	}
	
	[RPC]
	public virtual void PressedRestart()
	{
		lastPlyrDone = true;
		// The shorter 0.5 s delay brings the peer to the reload step soon after the server's
		// restart.
		stopTime=(float)(Network.time+0.5f);
	}
	public virtual void Main()
	{
	}
}
