using UnityEngine;

/// <summary>
/// Options menu settings read by the level managers.
/// </summary>
[System.Serializable]
public class OptionMenu : MonoBehaviour
{
	// 1 = music on, anything else = off.
	static public int musicOn = 1;
}
