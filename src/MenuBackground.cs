/*
 * Runs the bike and track colour picker and prepares the current track's look. Start reads the
 * saved colour indices, fades the bike materials, picks a random edge-filter tint, sets the lap
 * target time and paints each GridPiece. On the main menu, OnGUI cycles the indices with
 * wrap-around and repaints the bike or the whole track. The chosen indices sit in static fields
 * that SetupNetworkPlayer reads, and Update copies them to Menu every frame.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

[System.Serializable]
public class MenuBackground : MonoBehaviour
{
	public GameObject[] levelTracks;
	/// <summary>
	/// Static, so the value is shared by every instance of this class.
	/// </summary>
	static public int newBikeMat;
	static public int newTrackMat;
	static public int maxLaps = 5;
	static public int currentLevel;
	public Transform playerT;
	public int currentPiece = 0;
	public int currentLap = 0;
	public float lapTime = 0.0f;
	public float bestLap = 0.0f;
	public Material startMat;
	public Material trackMat;
	public Texture startTex;
	public Texture resumeTex;
	public Texture quitTex;
	public Texture retryTex;
	public GUISkin MenuGUISkin;
	public Material[] bikeMaterials;
	public int bikeMaterial;
	public Material[] trackMaterials;
	public int trackMaterial;
	public bool onMainMenu;
	bool levelCleared = false;
	int gamePaused; 
	bool gameOverMenu = false;
	float startTime;
	public Transform startPoint;
	public int testCurrentLevel;
	public GameObject currentTrack;
	int maxPiece = 0;
	int previousLap = 0;
	float stopTime = 0.0f;
	public float trackMatColorV = 58.0f;
	public Vector3[] cubePos1;
	public Vector3[] cubePos2;
	int whichCube = -1;
	int cubes;
	bool passedCube1;
	bool passedCube2;
	float targetTime = 40f;
	bool isGameOver = false;
	float myCurrentSpeed;
	float myCurrentSpeed_tmp;
	int RGorB;

	void Start()
	{
		// Missing keys fall back to index 0, the first material in each array.
		trackMaterial = PlayerPrefs.GetInt("TrackColor", 0);
		bikeMaterial = PlayerPrefs.GetInt("BikeColor", 0);
		newBikeMat = bikeMaterial;
		newTrackMat = trackMaterial;
		foreach (Material bikeMat in bikeMaterials)
		{
			// Changes the material objects held in the array, so every renderer using them is
			// drawn at alpha 0.4.
			Color tmpAlphaColor = bikeMat.color;
			tmpAlphaColor.a = 0.4f;
			bikeMat.color = tmpAlphaColor;
			
		}
		if (onMainMenu)
		{
			foreach (Renderer comp in playerT.GetComponentsInChildren (typeof(Renderer),false))
			{
				comp.material = bikeMaterials[bikeMaterial];
			}
		}
		Color trackColor = trackMat.color;
		trackColor.g = trackMatColorV;
		trackColor.r = 0;
		trackColor.g = 0;
		trackColor.b = 0;
		trackMat.color = trackColor;
		// With int arguments RandomRange excludes the upper bound, so RGorB is 0 or 1: case 0
		// amplifies blue and case 1 amplifies green, each by 2.
		RGorB = Random.RandomRange(0, 2);
		switch (RGorB)
		{
			case 4: CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 2;
						CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 0;
						CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 0;
				break;
			case 1: CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 0;
						CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 2;
						CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 0;
				break;
			case 0: CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 0;
						CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 0;
						CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 2;
				break;
			case 3: CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 2;
						CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 0;
						CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 2;
				break;
			case 2: CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 2;
						CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 0;
						CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 2;
				break;
			case 5: CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 2;
						CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 2;
						CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 0;
				break;
			case 6: CameraFilterPack_Edge_Edge_filter.ChangeRedAmplifier = 0;
						CameraFilterPack_Edge_Edge_filter.ChangeGreenAmplifier = 0;
						CameraFilterPack_Edge_Edge_filter.ChangeBlueAmplifier = 2;
				break;
		}
		// The track holds its GridPiece pieces and StartPoint, as LevelManager reads it: maxPiece is
		// the last piece's index, and the target time allows 2.5 seconds per step, e.g. 21 pieces give 50.
		maxPiece = currentTrack.transform.childCount - 2;
		targetTime = (maxPiece * 2.5f);
		// From here trackMat holds the chosen colour instead of the Inspector one, and the loop
		// below paints with it.
		trackMat = trackMaterials[trackMaterial];
		
		// Runs z from 0 to childCount - 2 and looks up GridPiece(z+1), so 22 children paint
		// GridPiece1 to GridPiece21. Only GridPiece2 gets startMat, on children 2 and 3 of its
		// fourth child. Every lookup assumes that nesting exists.
		for (int z = 0 ; z < currentTrack.transform.childCount - 1 ; z++)
		{
			
			if (z == 1)
			{
				currentTrack.transform.FindChild("GridPiece" + (z+1)).GetChild(3).GetChild(2).renderer.material = startMat;
				currentTrack.transform.FindChild("GridPiece" + (z+1)).GetChild(3).GetChild(3).renderer.material = startMat;
			}
			else
			{
				currentTrack.transform.FindChild("GridPiece" + (z+1)).GetChild(3).GetChild(2).renderer.material = trackMat;
				currentTrack.transform.FindChild("GridPiece" + (z+1)).GetChild(3).GetChild(3).renderer.material = trackMat;
			}
		}
	}
	void Update()
	{
		// Runs every frame, so Menu always holds the latest choice made with the buttons.
		Menu.tmp_newTrackMat = trackMaterial;
		Menu.tmp_newBikeMat = bikeMaterial;

	}
	void OnGUI()
	{
		GUI.skin = MenuGUISkin;
		if (onMainMenu)
		{
			// Sizes scale with screen height. At a height of 720, y = 360 - 30 = 330 and each
			// button is 100 by 45. The bike buttons sit 327 and 450 pixels right of centre, and
			// the track buttons 569 and 450 pixels left of it.
			if (GUI.Button(new Rect((Screen.width/2) + (Screen.height /2.2f), ((Screen.height/4f) * 2) - (Screen.height/24), ((Screen.height / 7.2f)), ((int)Screen.height / 16)), "-"))
			{
				// Wraps: from index 0 the minus button jumps to the last material.
				if (bikeMaterial == 0)
				{
					bikeMaterial = bikeMaterials.Length - 1;
				}
				else
				{
					bikeMaterial -= 1;
				}
				newBikeMat = bikeMaterial;
				foreach (Renderer comp in playerT.GetComponentsInChildren (typeof(Renderer),false))
				{
					comp.material = bikeMaterials[bikeMaterial];
				}			}
				if (GUI.Button(new Rect((Screen.width/2) + (Screen.height /4.8f * 3), ((Screen.height/4f) * 2) - (Screen.height/24), ((Screen.height / 7.2f)), ((int)Screen.height / 16)), "+"))
				{
					// Wraps from the last index back to 0. The >= test also brings an out-of-range
					// saved index back to 0.
					if (bikeMaterial >= bikeMaterials.Length - 1)
					{
						bikeMaterial = 0;
					}
					else
					{
						bikeMaterial += 1;
					}
					newBikeMat = bikeMaterial;
					foreach (Renderer comp in playerT.GetComponentsInChildren (typeof(Renderer),false))
					{
						comp.material = bikeMaterials[bikeMaterial];
					}			}
					if (GUI.Button(new Rect((Screen.width/2) - (Screen.height /2.53f * 2), ((Screen.height/4f) * 2) - (Screen.height/24), ((Screen.height / 7.2f)), ((int)Screen.height / 16)), "-"))
					{
						if (trackMaterial <= 0)
						{
							trackMaterial = trackMaterials.Length - 1;
						}
						else
						{
							trackMaterial -= 1;
						}
						newTrackMat = trackMaterial;
			
			
						// Unlike Start, which paints two chosen children per piece, these buttons
						// put the material on every renderer under the track, the start piece
						// included.
						foreach (Renderer comp in currentTrack.GetComponentsInChildren (typeof(Renderer),false))
						{
							comp.material = trackMaterials[trackMaterial];
			
			
						}
					}
					if (GUI.Button(new Rect((Screen.width/2) - (Screen.height /4.8f * 3), ((Screen.height/4f) * 2) - (Screen.height/24), ((Screen.height / 7.2f)), ((int)Screen.height / 16)), "+"))
					{
						if (trackMaterial >= trackMaterials.Length - 1)
						{
							trackMaterial = 0;
						}
						else
						{
							trackMaterial += 1;
						}
						newTrackMat = trackMaterial;
			
			
						foreach (Renderer comp in currentTrack.GetComponentsInChildren (typeof(Renderer),false))
						{
							comp.material = trackMaterials[trackMaterial];
			
			
			
						}				}
		}	
	}
}
