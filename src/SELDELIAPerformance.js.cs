/*
 * Declares two serializable data holders, one with a group's ping-pong counters and one with a
 * position, rotation and time stamp, plus a component with an empty Main.
 */
using UnityEngine;


[System.Serializable]
public class ParticlePingPongClass {
	public  string waypointGroupID;
	public  int pingPongCurrent;
	public  int pingPongCount;
}

[System.Serializable]
public class TimeTravelClass {
	public Vector3 waypointPosition;
	public Quaternion waypointRotation;
	public float waypointTimeStamp;
}

[System.Serializable]
public class SELDELIAVectrosityEngineTrail_JS : MonoBehaviour 
{
	public void Main() 
	{
	}
}
