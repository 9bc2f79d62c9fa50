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
		
		float tmpVector = loopCount * 0.1f;
		Quaternion tmpVecNorm = Camera.main.transform.rotation;
		Vector3 tmpVecY = tmpVecNorm.eulerAngles;
		
		tmpVecY.z = tmpVector;
		tmpVecNorm.eulerAngles = tmpVecY;
		Camera.main.transform.rotation = tmpVecNorm;
		// One full turn (-360 degrees) brings the count back to 0, the same angle.
		if (loopCount <= -3600)
		{
			loopCount = 0;
		}
	}
}
