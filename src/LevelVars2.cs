/*
 * A component whose Start, Update and Main methods are all empty.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelVars2 : MonoBehaviour {
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
