using UnityEngine;

/// <summary>
/// The level a networked race is played on, counted from 1.
/// </summary>
[System.Serializable]
public class OptionControlMenu : MonoBehaviour
{
	static public int multiplayerLevelNum = 1;
}
