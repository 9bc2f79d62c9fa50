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
	// Set before a reload that starts a new round instead of a cold start.
	static public bool reinitLevel;
	static public bool endLevel;
}
