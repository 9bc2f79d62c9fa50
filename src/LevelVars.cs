using UnityEngine;

/// <summary>
/// Flags shared between the networked race and its menus.
/// </summary>
[System.Serializable]
public class LevelVars : MonoBehaviour
{
	// Set when the server's restart is pressed; LevelManagerMulti ends the round and clears it.
	static public bool serverPressedRestartc;
	static public bool pressedRestartOnce;
	// Set while the server shows the level choice.
	static public bool showingMenuc;
}
