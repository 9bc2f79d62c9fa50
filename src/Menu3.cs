/*
 * Draws two buttons at rects set in the Inspector; each loads build scene 1 or 2.
 */
using UnityEngine;
[ExecuteInEditMode ()]	

[System.Serializable]
public class Menu3 : MonoBehaviour {



	public Rect button1;
	public Rect button2;

	
	void OnGUI()
	{
			if(GUI.Button(button1,"Start Demo 1"))
			Application.LoadLevel(1);
			
			if(GUI.Button(button2,"Start Demo 2"))
			Application.LoadLevel(2);
	
	}
}
