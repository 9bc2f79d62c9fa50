/*
 * Loads MainMenu two seconds after Start, then waits ten more seconds before it could load again.
 */
using UnityEngine;
[System.Serializable]
public class StartScreen : MonoBehaviour
{
	float startTime;
	void Start ()
	{
		startTime = Time.time + 2;
	}
	
	void Update ()
	{
		
	if (startTime < Time.time)
	{
		startTime = Time.time + 10;
		Application.LoadLevel("MainMenu");
	}
	}
}
