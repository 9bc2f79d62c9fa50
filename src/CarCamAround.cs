using System;
using Boo.Lang;
using UnityEngine;

[Serializable()]
public class CarCamAround : MonoBehaviour
{
	public Transform target;

	float distance = 5.0f;
	float heightDamping = 2.0f;
	float rotationDamping = 3.0f;

	Vector3 lastPos = Vector3.zero;
	Vector3 currentVelocity = Vector3.zero;

	float wantedRotationAngle;

	public float rot = 0.0f;
	
	public virtual void  LateUpdate ()
	{
		// Early out if we don't have a target

		if (!target) return;

		// calculate the velocity based on the last and current positions
		Vector3 velocity = (target.position - lastPos) / Time.deltaTime;
		// Only the horizontal part of the movement is kept; the camera's own height is handled
		// separately below.
		velocity.y = 0;

		
		lastPos = target.position;
		
		float wantedHeight;

		// rot counts seconds since the component started; setting the public field back to 0
		// restarts the orbit at -45 degrees.
		rot += Time.deltaTime;

		// The angle sweeps 30 degrees per second. For example, after 2 s it is -45 - 60 = -105.
		wantedRotationAngle = -45 - rot*30;
		wantedHeight = 1.25f;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		
		// Set the rotation around the y-axis
		currentRotationAngle = wantedRotationAngle;
		
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		Vector3 wantedPos = target.position;

		wantedPos -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		wantedPos.y = currentHeight;
		// Moves about a sixth of the remaining gap per frame at 60 fps (0.0167 * 10). Lerp clamps
		// at 1 once a frame takes 0.1 s or longer.
		transform.position = Vector3.Lerp(transform.position, wantedPos, Time.deltaTime*10);

		Vector3 targetPos = target.position;
		// The camera aims at the target's ground point (y = 0), not at the target's own height.
		targetPos.y = 0;
		transform.LookAt (targetPos);
	}
	
	public virtual void  Main ()
	{
	}
}
