/*
 * Aims the main camera at target each frame when one is set. Plus and Minus zoom it by changing
 * the field of view, and this object moves one unit per frame: Y and H on y, G and J on x, T and U
 * on z.
 */
using UnityEngine;
[System.Serializable]
public class RotateCamera : MonoBehaviour {
	
	public Transform target;

	void Start () {
	}
	
	void Update () {
	

		if (target)
		{
			
				Camera.main.transform.LookAt(target);
			
		}
		
		// Keys are polled with GetKey, so holding one changes the field of view by one degree
		// every frame.
		if (Input.GetKey(KeyCode.Plus))
		{
			
			Camera.main.fieldOfView = Camera.main.fieldOfView -1;
		}
		
		if (Input.GetKey(KeyCode.Minus))
		{
			
			Camera.main.fieldOfView = Camera.main.fieldOfView + 1;
		}
		
		
		
		
		if (Input.GetKey(KeyCode.Y))
		{
		
			Vector3 position = transform.position;
			position.y += 1;
			transform.position = position;
		
		}
	if (Input.GetKey(KeyCode.H))
	{
		
		Vector3 position = transform.position;
		position.y -= 1;
		transform.position = position;
		}
	
	
	
	if (Input.GetKey(KeyCode.G))
	{
		
		Vector3 position = transform.position;
		position.x -= 1;
		transform.position = position;
		
	}
	if (Input.GetKey(KeyCode.J))
	{
		
		Vector3 position = transform.position;
		position.x += 1;
		transform.position = position;
	}
	
	
	if (Input.GetKey(KeyCode.T))
	{
		
		Vector3 position = transform.position;
		position.z -= 1;
		transform.position = position;
		
	}
	if (Input.GetKey(KeyCode.U))
	{
		
		Vector3 position = transform.position;
		position.z += 1;
		transform.position = position;
	}
	
	

	}
}
