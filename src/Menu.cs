using UnityEngine;

/// <summary>
/// Main menu picks. MenuBackground hands over the bike and track indices every frame; they are kept
/// in PlayerPrefs "BikeColor" and "TrackColor", which MenuBackground.Start reads on the next start.
/// </summary>
[System.Serializable]
public class Menu : MonoBehaviour
{
	static public int tmp_newBikeMat
	{
		get { return PlayerPrefs.GetInt("BikeColor", 0); }
		set { PlayerPrefs.SetInt("BikeColor", value); }
	}
	static public int tmp_newTrackMat
	{
		get { return PlayerPrefs.GetInt("TrackColor", 0); }
		set { PlayerPrefs.SetInt("TrackColor", value); }
	}
}
