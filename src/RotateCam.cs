using UnityEngine;
/// <summary>
/// Rolls the main camera slowly about z by 0.1 degree per frame.
/// </summary>
[System.Serializable]
public class RotateCam : MonoBehaviour {

	public int loopCount = 0;

	void Start () {
	}
	
	void Update () {

		loopCount -= 1;
		
		Quaternion rotation = Camera.main.transform.rotation;
		Vector3 angles = rotation.eulerAngles;
		
		angles.z = loopCount * 0.1f;
		rotation.eulerAngles = angles;
		Camera.main.transform.rotation = rotation;
		// One full turn (-360 degrees) brings the count back to 0, the same angle.
		if (loopCount <= -3600)
		{
			loopCount = 0;
		}
	}
}
