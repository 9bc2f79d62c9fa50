using UnityEngine;
/// <summary>
/// Spins this object about y by 0.1 degree per frame, like RotateCam does about z.
/// </summary>
[System.Serializable]
public class Rotatebike : MonoBehaviour {
	
	
	public int loopCount = 0;


	void Start () {
	}
	
	void Update () {

		
		loopCount -= 1;
		
		Quaternion rotation = transform.rotation;
		Vector3 angles = rotation.eulerAngles;
		
		angles.y = loopCount * 0.1f;
		rotation.eulerAngles = angles;
		transform.rotation = rotation;
		// One full turn (-360 degrees) brings the count back to 0, the same angle.
		if (loopCount <= -3600)
		{
			loopCount = 0;
		}
	}
}
