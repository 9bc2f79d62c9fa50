/*
 * Spins the object at speed degrees per second on each axis, starting from a random fraction of
 * one second's rotation.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable()]
public class Rotate2 : MonoBehaviour
{
	public Vector3 speed; //defines the speed of rotation
	
	public virtual void  Start ()
	{
		transform.Rotate(speed * UnityEngine.Random.Range(0.0f, 1.0f));
	}
	
	public virtual void  Update ()
	{
		transform.Rotate(speed * Time.deltaTime);
	}
	
	public virtual void  Main ()
	{
	}
}
