/*
 * On a left mouse click, casts a ray from the main camera through the cursor up to 200 units and
 * spawns ParticleA at the hit point, destroying that copy 12 seconds later.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable()]
public class FireParticles4 : MonoBehaviour
{
	public GameObject ParticleA;
	
	public virtual void  Update ()
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit, 200.0f)) {
			var particles = (GameObject)UnityEngine.Object.Instantiate(ParticleA, hit.point, Quaternion.identity);
			UnityEngine.Object.Destroy(particles, 12.0f); // Add here also the value of the instantiated item lifetime

		}
	}
	
	public virtual void  Main ()
	{
	}
}
