using UnityEngine;
/// <summary>
/// Keeps the main camera aimed at target and moves this object with held keys.
/// </summary>
[System.Serializable]
public class RotateCamera : MonoBehaviour {
	
	public Transform target;

	void Start () {
	}
	
	void Update () {
	

		// Unity's object bool check skips aiming when target is unset or destroyed.
		if (target)
		{
			
				Camera.main.transform.LookAt(target);
			
		}
		
		// Held keys change field of view by one degree per frame, with no limits, so it can drift
		// out of range.
		if (Input.GetKey(KeyCode.Plus))
		{
			
			Camera.main.fieldOfView = Camera.main.fieldOfView -1;
		}
		
		if (Input.GetKey(KeyCode.Minus))
		{
			
			Camera.main.fieldOfView = Camera.main.fieldOfView + 1;
		}
		
		
		
		
		// Y/H, G/J and T/U move this object one unit per frame along y, x and z; the camera only
		// follows if it is this object or a child.
		if (Input.GetKey(KeyCode.Y))
		{
		
			float tmpeightY;
			tmpeightY = transform.position.y + 1;
			Vector3 tmpPosVec = transform.position;
		
		tmpPosVec.y = tmpeightY;
		transform.position = tmpPosVec;
		
		}
	if (Input.GetKey(KeyCode.H))
	{
		
		float tmpeightY1;
			tmpeightY1 = transform.position.y - 1;
			Vector3 tmpPosVec1 = transform.position;
		
		tmpPosVec1.y = tmpeightY1;
		transform.position = tmpPosVec1;
		}
	
	
	
	if (Input.GetKey(KeyCode.G))
	{
		
		float tmpeightX1;
			tmpeightX1 = transform.position.x - 1;
			Vector3 tmpPosVec3 = transform.position;
		
		tmpPosVec3.x = tmpeightX1;
		transform.position = tmpPosVec3;
		
	}
	if (Input.GetKey(KeyCode.J))
	{
		
		float tmpeightX;
			tmpeightX = transform.position.x + 1;
			Vector3 tmpPosVec4 = transform.position;
		
		tmpPosVec4.x = tmpeightX;
		transform.position = tmpPosVec4;
	}
	
	
	if (Input.GetKey(KeyCode.T))
	{
		
		float tmpeightZ1;
			tmpeightZ1 = transform.position.z - 1;
			Vector3 tmpPosVec5 = transform.position;
		
		tmpPosVec5.z = tmpeightZ1;
		transform.position = tmpPosVec5;
		
	}
	if (Input.GetKey(KeyCode.U))
	{
		
		float tmpeightZ;
			tmpeightZ = transform.position.z + 1;
			Vector3 tmpPosVec6 = transform.position;
		
		tmpPosVec6.z = tmpeightZ;
		transform.position = tmpPosVec6;
	}
	
	

	}
}
