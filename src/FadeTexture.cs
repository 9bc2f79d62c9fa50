/*
 * Covers the screen with a texture that fades out after each level load, and destroys its own
 * GameObject three seconds after that load.
 */
using UnityEngine;

[System.Serializable]
public class FadeTexture : MonoBehaviour {
	private  float StartTime;
	public Texture2D theTexture;
	
	public void OnLevelWasLoaded()
	{
		StartTime = Time.time;
	}

	public void Update()
	{
		if (Time.time - StartTime >= 3)
		{
			Destroy(this.gameObject);
		}
	}
	
	public void OnGUI()
	{
		GUI.color = Color.white;
		// Lerp clamps its third argument to 0..1, so alpha falls from 1 to 0 over the first second
		// only; for example, 0.25 s after the load gives 0.75.
		float alpha = Mathf.Lerp(1.0f, 0.0f, (Time.time - StartTime));
		
		Color newColor = GUI.color;
		newColor.a = alpha;
		GUI.color = newColor;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), theTexture);
	}
	public void Main() {
	}
}
