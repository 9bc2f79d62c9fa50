/*
 * Adds speed per second to a timer, negated when flipDirection is set, and writes the total to the
 * material's _EnvTimer float each frame.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable()]
public class SetScrollSpeed : MonoBehaviour
{
	public bool flipDirection;
	public float speed;
	float timer;
	
	public virtual void  Update ()
	{
		timer += flipDirection ? Time.deltaTime * -speed : Time.deltaTime * speed;
		renderer.material.SetFloat("_EnvTimer", timer);
	}
	
	public virtual void  Main ()
	{
	}
}
