using UnityEngine;

/// <summary>
/// On the object tagged "BTMenu": what LevelManagerMulti.StartNewGame spawns for a networked race.
/// </summary>
[System.Serializable]
public class SpawnPlayers : MonoBehaviour
{
	// The network player prefab.
	public GameObject connectedGameObject;
	// Track prefabs and their start spots, one per level.
	public GameObject[] levelTracks;
	public Transform[] startSpots;
	// Set before the reload that starts the next round (endLevel: the level was chosen); Start clears them.
	static public bool reinitLevel;
	static public bool endLevel;

	/// <summary>
	/// Starts the round when the scene loads: the cold start and the reload after the level choice
	/// both spawn on the server (StartNewGame), and the flags of the last round are cleared.
	/// </summary>
	public virtual void Start()
	{
		reinitLevel = false;
		endLevel = false;
		if (Network.isServer)
			(FindObjectOfType(typeof(LevelManagerMulti)) as LevelManagerMulti).StartNewGame();
	}
}
