using UnityEngine;

/// <summary>
/// On the object tagged "BTMenu": what LevelManagerMulti.StartNewGame spawns for a networked race,
/// and the menu that hosts or joins it.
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
	// Settings of the Host and Join buttons: the players a server takes besides itself, the port and
	// the server's address (this machine by default).
	public int connections = 3;
	public int port = 25000;
	public string serverAddress = "127.0.0.1";

	/// <summary>
	/// Starts the round when the scene loads: on a server (the reload after the level choice) it is
	/// spawned (StartNewGame), and the flags of the last round are cleared.
	/// </summary>
	public virtual void Start()
	{
		reinitLevel = false;
		endLevel = false;
		if (Network.isServer)
			(FindObjectOfType(typeof(LevelManagerMulti)) as LevelManagerMulti).StartNewGame();
	}

	/// <summary>
	/// While this peer is neither server nor client: "Host" makes it the server and starts the round
	/// as a scene start does; "Join" connects, and the server's GetTrackNum then spawns the bike.
	/// </summary>
	public virtual void OnGUI()
	{
		if (Network.isServer || Network.isClient) return;
		if (GUI.Button(new Rect((Screen.width/2)-(Screen.height/4.8f),(Screen.height/4f)*2-(Screen.height/24),(Screen.height/2.4f),(Screen.height/12)),"Host")) {
			Network.InitializeServer(connections,port,false);
			Start();
		}
		if (GUI.Button(new Rect((Screen.width/2)-(Screen.height/4.8f),(Screen.height/4f)*2+(Screen.height/12),(Screen.height/2.4f),(Screen.height/12)),"Join"))
			Network.Connect(serverAddress,port);
	}
}
