/*
 * Shows two separately drag-scrollable copies of a long text, one in the top half of the screen
 * and one in the bottom, as GUIDrag ids 0 and 1. Update passes each stored position through
 * GUIDrag.Update, and OnGUI draws each view between a matching BeginScrollView and EndScrollView.
 */
using System;
using System.Text;
using Boo.Lang;
using UnityEngine;

[Serializable()]
public class DualTextDemo : MonoBehaviour
{
	/// <summary>
	/// Content heights come from the previous Repaint, so they are zero until the first repaint and
	/// the first pass lays out zero-height inner areas.
	/// </summary>
	float height0;
	float height1;
	float scrollWidth = 16;
	
	public Vector2 scrollPosition0 = Vector2.zero;
	public Vector2 scrollPosition1 = Vector2.zero;
	
	public virtual void  Update ()
	{
		scrollPosition0 = GUIDrag.Update(scrollPosition0, 0);
		scrollPosition1 = GUIDrag.Update(scrollPosition1, 1);
	}
	
	public virtual void  OnGUI ()
	{
		// The inner width leaves scrollWidth (16) pixels for the vertical scrollbar, e.g. 1904 on
		// a 1920-wide screen.
		var innerRect = new Rect(0, 0, Screen.width - scrollWidth, height0);
		scrollPosition0 = GUIDrag.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height/2), scrollPosition0, innerRect, 0);
		
		GUILayout.BeginArea(innerRect);
		
		GUILayout.Label(new StringBuilder().Insert(0, "Lorem ipsum dolor sit amet, ad dicam primis vituperata per. ", 150).ToString(), GUILayout.Width(Screen.width - scrollWidth));
		
		if (Event.current.type == EventType.Repaint)
		{
			height0 = GUILayoutUtility.GetLastRect().height;
		}
		
		GUILayout.EndArea();
		
		GUIDrag.EndScrollView();
		
		innerRect = new Rect(0, 0, Screen.width - scrollWidth, height1);
		scrollPosition1 = GUIDrag.BeginScrollView(new Rect(0, Screen.height/2, Screen.width, Screen.height/2), scrollPosition1, innerRect, 1);
		
		GUILayout.BeginArea(innerRect);
		
		GUILayout.Label(new StringBuilder().Insert(0, "Lorem ipsum dolor sit amet, ad dicam primis vituperata per. ", 150).ToString(), GUILayout.Width(Screen.width - scrollWidth));
		
		if (Event.current.type == EventType.Repaint)
		{
			height1 = GUILayoutUtility.GetLastRect().height;
		}
		
		GUILayout.EndArea();
		
		GUIDrag.EndScrollView();
	}
	
	public virtual void  Main ()
	{
	}
}
