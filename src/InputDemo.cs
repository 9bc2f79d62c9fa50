/*
 * Fills a full-screen drag-scrollable view (GUIDrag id 0) with 100 buttons and logs a button only
 * when GUIDrag.CheckInput accepts its press.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable()]
public class InputDemo : MonoBehaviour
{
	float height;
	float scrollWidth = 16;
	
	public Vector2 scrollPosition0 = Vector2.zero;
	
	public virtual void  Update ()
	{
		scrollPosition0 = GUIDrag.Update(scrollPosition0, 0);
	}
	
	public virtual void  OnGUI ()
	{
		var outerRect = new Rect(0, 0, Screen.width, Screen.height);
		var innerRect = new Rect(0, 0, Screen.width - scrollWidth, height);
		
		scrollPosition0 = GUIDrag.BeginScrollView(outerRect, scrollPosition0, innerRect, 0);

		
		GUILayout.BeginArea(innerRect);
		
		GUILayout.BeginVertical();
		
		for (int i = 0; i < 100; i++)
		{
			bool button = GUILayout.Button("Button "+i);
			
			// This call sits between BeginScrollView and EndScrollView, so the id stack is
			// non-empty and the press is checked against view 0.
			if (GUIDrag.CheckInput(button))
			{
				Debug.Log("Button "+i+" pressed!");
			}
		}
		
		GUILayout.EndVertical();
		
		// The last rect is the whole vertical group, so this stores the content height used by the
		// next pass.
		if (Event.current.type == EventType.Repaint)
		{
			height = GUILayoutUtility.GetLastRect().height;
		}
		
		GUILayout.EndArea();
		
		GUIDrag.EndScrollView();
	}
	
	public virtual void  Main ()
	{
	}
}
