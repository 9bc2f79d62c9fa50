/*
 * Keeps its object alive across scene loads and reads the saved count of completed levels into a
 * static, using 3 when nothing is saved.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelProgress : MonoBehaviour {
	public static Int32 levelsCompleted = 1;
	public static Int32 newLevelsCompleted;
	
	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
	}
	
	public virtual void Start()
	{
		levelsCompleted = PlayerPrefs.GetInt("LevelsCompleted",3);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
