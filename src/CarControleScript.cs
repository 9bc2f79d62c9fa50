using UnityEngine;

/// <summary>
/// The player's bike: the level managers read how fast it goes.
/// </summary>
[System.Serializable]
public class CarControleScript : MonoBehaviour
{
	// The speed the bike's rigidbody moves at.
	public float currentSpeed
	{
		get { return rigidbody.velocity.magnitude; }
	}
}
