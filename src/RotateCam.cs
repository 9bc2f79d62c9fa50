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
		// loopCount only decreases, so this reset never fires and the count grows more negative.
		if (loopCount > 3590)
		{
			loopCount = 1;
		}
	}
}
