using UnityEngine;

[System.Serializable]
public class LevelManager : MonoBehaviour {
	
		// Editor Settings
	public GameObject[] levelTracks;
	public static int currentLevel;
	public Transform playerT;
	
	// Internal Variables
	public int currentPiece; // current grid piece
	public int currentLap = 0; // amount of laps
	public float lapTime; // timer of current lap
	public float bestLap; // timer of fastest lap
	private float recordLap; // previous best lap
	public Transform timeTextObj; // text component named for lap time
	public Transform messageTextObj; // message text
	public Material startMat; // start finish line material
	public Material trackMat; // track material for colored stripes
	public Texture startTex; // start game button
	public Texture resumeTex; // resume button
	public Texture quitTex; // quit button
	public Texture retryTex; // retry button
	public GUISkin MenuGUISkin; // custom UI skin
	public Material[] bikeMaterials; // array of available bike materialss
	public int bikeMaterial = 0; // player bike material
	public Material[] trackMaterials; // array of available track materials
	public int trackMaterial = 0; // player track material
	public Transform joystickMtl; // custom joystick material
	public Transform joystickBgd; // custom joystick ground
	
	private bool levelCleared = false;
	private int gamePaused = 0;
	private bool newLevelUnlocked = false;
	private bool newLapRecord = false;
	private bool gameOverMenu = false; // display game over menu
	
	private float startTime; // timer of current lap
	
	public Transform startPoint;
	
	public int testCurrentLevel; // testing purposes
	
	private GameObject currentTrack;
	private int maxPiece; // used to know to keep pieces on loop
	private int previousLap = 0; // used for calculating lap timer
	private float stopTime; // end game timer until restart
	public float trackMatColorV = 58; // low speed track textures
	public Vector3[] cubePos1; // used to check if the player hit a piece's collider position
	public Vector3[] cubePos2; // used to check if the player hit a piece's collider position
	private int whichCube = -1; // random cube on track failed that will stop player
	public static int maxLaps = 5; // amount of laps to be done per track
	private int cubes; // amount of cubes already passed
	private bool passedCube1 = false; // first cube x passed
	private bool passedCube2 = false; // second cube x passed
	
	private int targetTime = 40; // target to proceed with level completion
	
	private bool isGameOver = false;
	
	private float myCurrentSpeed;
	private float myCurrentSpeed_tmp;
	private int RGorB;
	private float origAlpha = 96;
	
	private int lapLevel;
	
	public GameObject fwksParticle;
	public GameObject fwksParticle2;// fireworks particles
	
	public static int boosts; // boosts pickedup
	
	private float textAlpha = 1.0f;
	
	void Start () {
	
			// reset variables
		newLevelUnlocked = false;
		newLapRecord = false;
		messageTextObj.guiText.text = "";
			
			// load cycle materials
		bikeMaterial = MenuBackground.newBikeMat;
		joystickBgd.guiTexture.color = bikeMaterials[bikeMaterial].color;
		joystickMtl.guiTexture.color = bikeMaterials[bikeMaterial].color;
			
		trackMaterial = MenuBackground.newTrackMat;
		// This is kept from the menu-chosen material before Update starts changing the alpha every
		// frame.
		origAlpha = bikeMaterials[bikeMaterial].color.a; // original alpha value of the bike material
		trackMat = trackMaterials[MenuBackground.newTrackMat];
			
			// load bike material for all parts of the player's bike including wheels, body and stripes
		foreach(Renderer bikeRenderer in playerT.GetComponentsInChildren(typeof(Renderer),false))
		{
        	bikeRenderer.material = bikeMaterials[bikeMaterial];
		}
			
			// sountrack randomization and play
		if (OptionMenu.musicOn == 1){
		// The clip is loaded by name from Resources as "GameSoundtrack" followed by a number, so
		// the clips must keep that naming.
		Camera.main.audio.clip = Resources.Load("GameSoundtrack"+ Random.RandomRange(1,11)) as AudioClip; // play one of ten different soundtracks
		Camera.main.audio.mute = false;
		Camera.main.audio.Play();
		}	else Camera.main.audio.mute = true;
			
			// reset track material
		Color trackColor = trackMat.color;
		trackColor.g = trackMatColorV;
		trackColor.r = 0;
		trackColor.g = 0;
		trackColor.b = 0;
		trackMat.color = trackColor;
		isGameOver = false;
		// The level chosen in the menu, or incremented by the Next Track button, is read from
		// ScalingDemo on every scene load.
		currentLevel = ScalingDemo.currentLevel;
		
		
 			// random speed color shift on loading screen
		RGorB = Random.RandomRange(0,2);
		
		  switch (RGorB) {
			  case 4: 
			  CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 2;
			  CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 0;
			  CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 0;
			  break;
			  case 1:
			  CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 0;
			  CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 2;
			  CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 0;
			  break;
			  case 0:
			  CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 0;
			  CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 0;
			  CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 2;
			  break;
			  case 3:
			  CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 2;
			  CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 0;
			  CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 2;
			  break;
			  case 2:
			  CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 2;
			  CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 0;
			  CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 2;
			  break;
			  case 5:
			  CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 2;
			  CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 2;
			  CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 0;
			  break;
			  case 6:
			  CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 0;
			  CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 0;
			  CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 2;
			  break;
		  }
		
		if (currentLevel == 0) currentLevel = testCurrentLevel;
		Debug.Log("Current Level : " + currentLevel);
		levelCleared = false;
		gameOverMenu = false;

		lapLevel = currentLevel;				
		// The record is stored per track under "BestLap" plus the level number. 1000 stands for
		// "no record yet", and the record check when the clock starts relies on that value.
		recordLap  = PlayerPrefs.GetFloat("BestLap" + lapLevel, 1000); // default record lap is 1000
		
			// message text color green
		messageTextObj.guiText.color = Color.green;
		Color messageColor = messageTextObj.guiText.color;
		messageColor.a = textAlpha;
		messageTextObj.guiText.color = messageColor; // reset transparency
		messageTextObj.guiText.text = "Track " + currentLevel;			
		
							
		// This overrides the static default of 5 on every load, so a race is always three laps.
		maxLaps = 3; // three laps to complete
		// Counting starts at piece 1. Lap timing only begins once piece 2 is reached, so the first
		// pass over the start line is a rolling start.
		currentPiece = 1; // reset grid pieces position
		currentLap = 0; // reset lap counter
		previousLap = 0; // reset previous lap
		whichCube = -1; // reset random wrong cube
		
		passedCube1 = false; // reset cube 1 pass
		passedCube2 = false; // reset cube 2 pass
		cubes = 0; // reset amount of cubes
		// levelTracks is indexed from currentLevel-1, so currentLevel must be between 1 and
		// levelTracks.Length when a track is built here. A 0 was swapped for testCurrentLevel above
		// so the scene can run without a level chosen from the menu.
		currentTrack = (GameObject)Instantiate(levelTracks[currentLevel-1],new Vector3(0,0,0),Quaternion.identity);
		startPoint = currentTrack.transform.FindChild("StartPoint");
		playerT.position = startPoint.position;
		playerT.rotation = startPoint.rotation;
		// The loop below reads childCount-1 GridPiece children, so the track holds N grid pieces
		// plus one other child, and maxPiece is N-1. For example, 12 children give 11 grid pieces
		// and a maxPiece of 10. Pieces up to maxPiece are checked against the next piece's cubes,
		// and the last piece closes the lap.
		maxPiece = currentTrack.transform.childCount-2;
		
				// update target time depending on track length
		targetTime = Mathf.RoundToInt(maxPiece*2.5f);
				
			
		
		timeTextObj.guiText.color = Color.red;
		Color timeColor = timeTextObj.guiText.color;
		timeColor.a = textAlpha;
		timeTextObj.guiText.color = timeColor; // reset transparency
		timeTextObj.guiText.text = "Target Time: "+ targetTime + "s"; // display target time on level start screen
		
		
		
														// load cube positions for each track grid
		for (var i = 0; i < currentTrack.transform.childCount-1; i++) {
			cubePos1[i] = currentTrack.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(0).position;
			cubePos2[i] = currentTrack.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(1).position;
			// The third grid piece is the start/finish line and gets startMat. Every other piece
			// gets the player's track material.
			if (i == 2) { // load start finish line materials
				currentTrack.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(2).renderer.material = startMat;
		 		currentTrack.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(3).renderer.material = startMat;
			}
			else {// load tracks materials for other pieces
				currentTrack.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(2).renderer.material = trackMat;
		 		currentTrack.transform.FindChild("GridPiece"+(i+1)).GetChild(3).GetChild(3).renderer.material = trackMat;
			}
		}
	}
	
	
	void Update () {
	
		myCurrentSpeed = playerT.GetComponent<CarControleScript>().currentSpeed; // used to slowdown track textures
		
		Color bikeColor = bikeMaterials[bikeMaterial].color;
		// The bike alpha follows speed as 0.05 + speed × 0.012 and is never lower than 0.4. At
		// speed 40 this gives 0.53; at speed 20 it would be 0.29, so 0.4 is used instead.
		if (0.05f + playerT.rigidbody.velocity.magnitude * 0.012f > 0.4f) {			
			 bikeColor.a = 0.05f + playerT.rigidbody.velocity.magnitude * 0.012f; // twin fade effect
		} else bikeColor.a = 0.4f;
		bikeMaterials[bikeMaterial].color = bikeColor;
		
		if (!isGameOver) {
			if (Mathf.RoundToInt(myCurrentSpeed) * 0.004f > trackMatColorV ) {
				
				Color trackColor = trackMat.color;
					// check for Red Mod effect, then check for Green Mod, then for Blue Mod
				switch (RGorB) {
				  case 4: trackColor.r = Mathf.RoundToInt(myCurrentSpeed) * 0.002f; // slowdown track material texture
				  CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = myCurrentSpeed * 0.02f + 0.5f; // slowdown red filter
				  break;
				  case 1: trackColor.g = Mathf.RoundToInt(myCurrentSpeed) * 0.005f;
				  CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = myCurrentSpeed * 0.02f + 2; // slowdown green filter
				  break;
				  case 0: trackColor.b = Mathf.RoundToInt(myCurrentSpeed) * 0.005f;
				  CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = myCurrentSpeed * 0.02f + 2; // slowdown blue filter
				  break;
				  case 3: trackColor.r = Mathf.RoundToInt(myCurrentSpeed) * 0.002f; // slowdown track material texture
				  trackColor.b = Mathf.RoundToInt(myCurrentSpeed) * 0.002f;
				  CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = myCurrentSpeed * 0.02f + 0.5f; // slowdown red filter
				  CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = myCurrentSpeed * 0.02f + 0.5f;// slowdown blue filter
				  break;
				  case 2: 
				  trackColor.r = Mathf.RoundToInt(myCurrentSpeed) * 0.002f; // slowdown track material texture
				  trackColor.g = Mathf.RoundToInt(myCurrentSpeed) * 0.002f;
				  CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = myCurrentSpeed * 0.02f + 0.5f; // slowdown red filter
				  CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = myCurrentSpeed * 0.02f + 0.5f; // slowdown green filter
				  break;
				  case 5: trackColor.g = Mathf.RoundToInt(myCurrentSpeed) * 0.002f;
				  trackColor.b = Mathf.RoundToInt(myCurrentSpeed) * 0.002f;
				  CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = myCurrentSpeed * 0.02f + 0.05f; // slowdown green filter
				  CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = myCurrentSpeed * 0.02f + 0.05f;// slowdown blue filter
				  break;
				  case 6:  trackColor.r = Mathf.RoundToInt(myCurrentSpeed) * 0.005f;
				  trackColor.g = Mathf.RoundToInt(myCurrentSpeed) * 0.005f;
				  trackColor.b = Mathf.RoundToInt(myCurrentSpeed) * 0.005f;
				  CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = myCurrentSpeed * 0.02f + 0.05f;// slowdown blue filter
				  break;
				}
				trackMat.color = trackColor;
			 
			} else if (myCurrentSpeed < 10) {
				if (trackMat.color.g > trackMatColorV) {
					Color slowColor = trackMat.color;
					// The green channel eases back toward trackMatColorV by 5 per second while the
					// bike is nearly stopped.
					slowColor.g -= Time.deltaTime*5; // speed up textures fade when player stop
					trackMat.color = slowColor;
				}
				// The green filter is brought down by 5 per second until it is no longer above 2,
				// its resting level.
				if (CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier > 2) CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier -= Time.deltaTime*5; // return filters to normal levels
			}
			
			
			// A piece counts as passed only when the player has come within 50 of the next piece's
			// first cube and within 40 of its second, in either order. Both flags are cleared
			// together so each piece is counted once.
			if (currentPiece < maxPiece) { // check for lap limit
			
				if (!passedCube1) {	// check if player passed the first collider					
					if (Vector3.Distance(playerT.position, cubePos1[currentPiece+1]) < 50) {
						passedCube1 = true;
						Debug.Log("Lap: "+currentLap+"  Piece: "+currentPiece+"  Cube 1");
					}
				}
				if (!passedCube2) {	// check if player passed the second collider					
					if (Vector3.Distance(playerT.position, cubePos2[currentPiece+1]) < 40) {
						passedCube2 = true;
						Debug.Log("Lap: "+currentLap+"  Piece: "+currentPiece+"  Cube 2");
					}
				}
				if (passedCube1 && passedCube2) { // check if player passed both colliders
					passedCube1 = false;
					passedCube2 = false;
					currentPiece += 1;
					// Reaching piece 2 on lap 0 starts the clock. Every later lap is timed from
					// piece 2 to piece 2, which makes the start line the timing point.
					if (currentPiece == 2 && currentLap == 0) { // check if it's the first lap
						startTime = Time.time;
						bestLap = 0;
						messageTextObj.guiText.text = "";
						timeTextObj.guiText.text = "Boosts: "+boosts; // send boosts pickedup info message
						if (recordLap < 1000) {// check if a record lap had been done previously on this track
							messageTextObj.guiText.color = Color.green;
							Color recordColor = messageTextObj.guiText.color;
							recordColor.a = textAlpha;
							messageTextObj.guiText.color = recordColor; // reset transparency
							messageTextObj.guiText.text = "Record Lap: "+ Mathf.Round(recordLap) + "s"; // send lap record message
						} 
													
					} else if (currentPiece == 2 && currentLap >= maxLaps ) {
						lapTime = Time.time - startTime; // get current lap time
						
					// bestLap only ever goes down here. The current lap replaces it only when
					// strictly faster.
					if (lapTime < bestLap) bestLap = lapTime; // check if current lap is better than the best lap on the track
					
						// stopTime stays 0 until the finish. Setting it here makes the result,
						// unlocking and saving below run only once, while later frames just wait
						// out the 10 seconds.
						if (stopTime == 0) {
							stopTime = Time.time + 10; // end game and count 10 seconds before restart
							Debug.Log("ScalingDemo.levelsCompleted = "+ScalingDemo.levelsCompleted+" / currentLevel = "+currentLevel);
							// The best lap is rounded before the comparison. For example, with a
							// 40s target a 40.4s best lap passes and a 40.6s best lap fails.
							if (Mathf.RoundToInt(bestLap) <= targetTime) { // check if player is faster than target time to pass level
								levelCleared = true;
								currentLevel += 1;
								// Level levelTracks.Length+1 stands for the credits, so
								// currentLevel is clamped to it and never goes past it.
								if (currentLevel > levelTracks.Length + 1) currentLevel = levelTracks.Length + 1; // last track is the credits
								// Progress is only saved when the player clears the furthest track
								// unlocked so far. Replaying an earlier track never changes
								// LevelsCompleted.
								if (currentLevel == ScalingDemo.levelsCompleted) { // check if player has completed level progression on the track menu
									ScalingDemo.levelsCompleted = currentLevel + 1;
									PlayerPrefs.SetInt("LevelsCompleted", currentLevel + 1);
									if (currentLevel <= levelTracks.Length) newLevelUnlocked = true; // check if the unlocked track is on the menu or if it's the credits
								}
								if (currentLevel == levelTracks.Length + 1) { // game completed
									timeTextObj.guiText.color = Color.green;
									Color doneColor = timeTextObj.guiText.color;
									doneColor.a = textAlpha;
									timeTextObj.guiText.color = doneColor;
									timeTextObj.guiText.text = "Well Done!";
									
								} else {
									timeTextObj.guiText.color = Color.green;
									Color clearedColor = timeTextObj.guiText.color;
									clearedColor.a = textAlpha;
									timeTextObj.guiText.color = clearedColor;
									timeTextObj.guiText.text = "Track Cleared";
									AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Banner, AdmobAd.AdLayout.BottomCenter, false); // load banner ad
								}
								
								// A new record is written only when the track is cleared within
								// the target time. recordLap starts at 1000, so any first finish
								// counts as a record.
								if (bestLap < recordLap) { // track best lap if it'a  new record
									PlayerPrefs.SetFloat("BestLap" + lapLevel, bestLap);
									newLapRecord = true;
									messageTextObj.guiText.color = Color.green;
									Color newRecordColor = messageTextObj.guiText.color;
									newRecordColor.a = textAlpha;
									messageTextObj.guiText.color = newRecordColor;
									messageTextObj.guiText.text = "New Best Lap: "+ Mathf.RoundToInt(bestLap) + "s";
								}	
							} else { // player is slower than target time
								timeTextObj.guiText.color = Color.red;
								Color failedColor = timeTextObj.guiText.color;
								failedColor.a = textAlpha;
								timeTextObj.guiText.color = failedColor;
								levelCleared = false;
								timeTextObj.guiText.text = "Track Failed";
								AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Banner, AdmobAd.AdLayout.BottomCenter, false); // load banner ad
							}
						}	
					} else if (currentPiece == 2 && currentLap > 0) { // for all laps but first
						lapTime = Time.time - startTime; // get current lap
						startTime = Time.time;
						// On the first timed lap bestLap is still 0, so that lap becomes the best.
						// After that, only a faster lap replaces it.
						if (bestLap == 0 ) bestLap = lapTime; else if (lapTime < bestLap) bestLap = lapTime; // check if current lap is better than the best lap on the track
						// The lap colour compares the unrounded lap time with the target, while
						// the text below shows the rounded value.
						if (lapTime <= targetTime) timeTextObj.guiText.color = Color.green; // change time color to red when player is slower than target time
						else timeTextObj.guiText.color = Color.red;
						Color lapColor = timeTextObj.guiText.color;
						lapColor.a = textAlpha;
						timeTextObj.guiText.color = lapColor; // reset transparency
						timeTextObj.guiText.text = " Lap Time: " + Mathf.Round(lapTime) + "s"; // display current lap
						
					} else if (currentPiece == 4 && currentLap == maxLaps -1) { // display message on final lap
						timeTextObj.guiText.color = Color.green;
						Color finalLapColor = timeTextObj.guiText.color;
						finalLapColor.a = textAlpha;
						timeTextObj.guiText.color = finalLapColor;
						timeTextObj.guiText.text = "Final Lap";
					} else if (currentPiece == 3 && currentLap == 0) {
									timeTextObj.guiText.text = "Boosts: "+boosts; // show how many boosts has been collected on this lap (also used when game is over)
					} else if (currentPiece == 4 && currentLap < maxLaps -1) {
									timeTextObj.guiText.text = ""; // clear text
									messageTextObj.guiText.text = "";
					} else if (currentPiece == 6 ) timeTextObj.guiText.text = ""; // clear text
				}
			} else { // last piece reached, complete the lap
			
				// The last piece is checked against its own cubes with a wider radius of 100,
				// because there is no next piece to look ahead to.
				if (!passedCube1) {						
					if (Vector3.Distance(playerT.position, cubePos1[currentPiece]) < 100) passedCube1 = true;
				}
				if (!passedCube2) {						
					if (Vector3.Distance(playerT.position, cubePos2[currentPiece]) < 100) passedCube2 = true;
				}
				if (passedCube1 && passedCube2) {
					passedCube1 = false;
					passedCube2 = false;
					// Passing the last piece wraps the counter to 0 and adds a lap, so currentLap
					// counts completed passes of the last piece.
					currentPiece = 0;
					currentLap += 1;
				
				}
			}
			
			// Ten seconds after the finish the game-over menu opens and isGameOver stops all lap
			// and colour updates in later frames.
			if (stopTime != 0 && Time.time > stopTime) { // end game timer is finished count
				timeTextObj.guiText.color = Color.green;
				Color bestLapColor = timeTextObj.guiText.color;
				bestLapColor.a = textAlpha;
				timeTextObj.guiText.color = bestLapColor;
				timeTextObj.guiText.text = "Best Lap: "+ Mathf.RoundToInt(bestLap) + "s";
				gameOverMenu = true;
				isGameOver = true;
				Color endTrackColor = trackMat.color;
				endTrackColor.g = trackMatColorV; // slow down texture speed for track pieces
				trackMat.color = endTrackColor;
				CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 2; // return filter to normal level
				Color endBikeColor = bikeMaterials[bikeMaterial].color;
				// The bike alpha is dropped to 0.05 so the trail effect ends with the race.
				endBikeColor.a = 0.05f; // reset bike transparency
				bikeMaterials[bikeMaterial].color = endBikeColor;
				if (newLevelUnlocked) { // new track unlocked text on game over
					messageTextObj.guiText.color = Color.green;
					messageTextObj.guiText.text = "New Level Unlocked";
				}
			}
			
			if (currentPiece == 2 || currentPiece == 3) { // display text on entry points pieces
				if (currentLap == 0) timeTextObj.guiText.text = "Boosts: "+boosts;
			}
		}
		
	myCurrentSpeed_tmp = myCurrentSpeed;
	}
	
	void OnGUI() {  // display menu and defines actions for each button
	
		// Pausing is blocked once the game-over menu is up, so timeScale can't be frozen over the
		// result screen.
		if (Input.GetKey (KeyCode.Escape) && gamePaused == 0 && !gameOverMenu) {// pause game if android "back" key is pressed
			gamePaused = 1;
			AudioListener.pause = true;
			// A timeScale of 0 freezes Time.time, so lap times and the 10-second end timer stand
			// still while paused. OnGUI keeps running, so the menu still works.
			Time.timeScale = 0.0f;
		}  
		
		GUI.skin = MenuGUISkin;
		
		if (gameOverMenu && levelCleared) {
			// The Next Track button is shown only while the next level is a real track, not the
			// credits.
			if (currentLevel < levelTracks.Length + 1) {
				// Every button is sized from screen height: height/2.4 wide and height/12 tall,
				// centred with an offset of half its width. For example, at 480 px high a button
				// is 200×40.
				if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f , Screen.height/4f*2 + Screen.height/24, Screen.height/2.4f , Screen.height/12), "Next Track")) {
					ScalingDemo.currentLevel += 1;
					// The same scene is reloaded, and Start picks up the incremented
					// ScalingDemo.currentLevel.
					Application.LoadLevel(Application.loadedLevel); // next level
				}
			}
			if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f , Screen.height/4f*2.45f + Screen.height/24, Screen.height/2.4f , Screen.height/12), "Play Again")) Application.LoadLevel(Application.loadedLevel);
			if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f , Screen.height/4.4f*3.2f + Screen.height/24, Screen.height/2.4f , Screen.height/12), "Main Menu")) Application.LoadLevel("MainMenu");
		} else if (gameOverMenu && !levelCleared){
			if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f , Screen.height/4f*2 + Screen.height/24, Screen.height/2.4f , Screen.height/12), "Try Again")) Application.LoadLevel(Application.loadedLevel);
			if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f , Screen.height/4.4f*3 + Screen.height/24, Screen.height/2.4f , Screen.height/12), "Main Menu")) Application.LoadLevel("MainMenu");
		} else if (gamePaused == 1) {
			if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f , Screen.height/3.2f + Screen.height/24, Screen.height/2.4f , Screen.height/12), "Resume")) {
				gamePaused = 0;
				// timeScale has to be restored before leaving or resuming, because it stays at 0
				// across scene loads.
				Time.timeScale = 1;
				// Audio paused with the game is resumed whether music is on or off, as Restart and
				// Main Menu do, so sound effects are heard again.
				if (AudioListener.pause == true) AudioListener.pause = false; // resume game
			}
			if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f , Screen.height/4f*2 + Screen.height/24, Screen.height/2.4f , Screen.height/12), "Restart")) {
				gamePaused = 0;
				Time.timeScale = 1;
				if (AudioListener.pause == true) AudioListener.pause = false;
				Application.LoadLevel(Application.loadedLevel); // restart game
			}
			if (GUI.Button(new Rect(Screen.width/2 - Screen.height/4.8f , Screen.height/4.4f*3 + Screen.height/24, Screen.height/2.4f , Screen.height/12), "Main Menu")) {
				Time.timeScale = 1;
				if (AudioListener.pause == true) AudioListener.pause = false;
				Application.LoadLevel("MainMenu"); // back to main menu
				}
		}
		
	}

}
