/*
 * Wraps Unity's immediate-mode scroll views and keeps a ScrollViewData per id for drag scrolling.
 * BeginScrollView records the view's screen offset, bounds, scroll position and scrollbar needs,
 * then pushes its id; EndScrollView pops it, so every Begin must be paired with an End. Update,
 * called once per frame with the caller's stored position, runs that id's scroll update and
 * returns the position to store. CheckInput routes a control's raw result through the innermost
 * open view's data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable()]
public class GUIDrag : MonoBehaviour
{
	/// <summary>
	/// Holds the ids of the scroll views that are open; the top one is the innermost, and
	/// CheckInput reads it.
	/// </summary>
	[NonSerialized]
	private static Stack<int> currentScrollView = new Stack<int>();
	
	[NonSerialized]
	private static Matrix4x4 inverseGuiMatrix = Matrix4x4.identity;
	
	[NonSerialized]
	private static Hashtable scrollViews;
	
	[NonSerialized]
	private static float inertiaTime = 1;
	
	[NonSerialized]
	private static float dragThresh = 15;
	
	[NonSerialized]
	private static float velThresh = 20;
	
	[NonSerialized]
	private static float scrollbarWidth = 16;
	
	public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect, int id)
    {
        return BeginScrollView(position, scrollPosition, viewRect, false, false, id);
    }
	
	public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical, int id)
	{
		// This runs before GUI.BeginScrollView, so GUIToScreenPoint reports the origin of the
		// enclosing area rather than the scrolled content.
		UpdateCoords(id, position, viewRect, scrollPosition);

		return GUI.BeginScrollView(position, scrollPosition, viewRect, alwaysShowHorizontal, alwaysShowVertical);
	}

    public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, 
                                                GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, int id)
	{
		UpdateCoords(id, position, viewRect, scrollPosition);

		return GUI.BeginScrollView(position, scrollPosition, viewRect, horizontalScrollbar, verticalScrollbar);
	}

	public static void  EndScrollView ()
	{
		currentScrollView.Pop();

		GUI.EndScrollView();
	}
	
	public static Vector2 Update (Vector2 scrollPos, int id)
	{
		ScrollViewData skdata = GetScrollViewData(id);
		
		skdata.UpdateScrollPosition(scrollPos);
		skdata.ScrollUpdate();
		
		return skdata.GetNewScrollPosition();
	}
	
	public static bool CheckInput (bool rawInput)
	{
		// Outside any Begin/End pair there is no view to ask, so the input counts as not pressed.
		if (currentScrollView.Count > 0)
		{
			var skscript = GetScrollViewData(GetCurrentId());
			
			return skscript.CheckInput(rawInput);
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Affects only ScrollViewData created after this call; ids that already exist keep the values
	/// they were given by Init.
	/// </summary>
	public static void ChangeParameters (float newInertiaTime, float newDragThresh, float newVelThresh, float newScrollbarWidth)
	{
		inertiaTime = newInertiaTime;
		dragThresh = newDragThresh;
		velThresh = newVelThresh;
		scrollbarWidth = newScrollbarWidth;
	}

    public static void UpdateGuiMatrixScale()
    {
        inverseGuiMatrix = GUI.matrix.inverse;
    }
	
	private static void UpdateCoords (int id, Rect newBounds, Rect newInner, Vector2 newPosition)
	{
		var skdata = GetScrollViewData(id);
		
		skdata.UpdateOffset(GUIUtility.GUIToScreenPoint(new Vector2(0, 0)));
		skdata.UpdateBounds(newBounds);
		skdata.UpdateScrollPosition(newPosition);
		
		//decides what scollbars to display
		skdata.SetScrollbarsVisible(newInner.width > newBounds.width, newInner.height > newBounds.height);
		
		currentScrollView.Push(id);
	}
	
	private static int GetCurrentId ()
	{
		return currentScrollView.Peek();
	}

    public static Matrix4x4 GetInverseGuiMatrix()
    {
        return inverseGuiMatrix;
    }
	
	private static ScrollViewData GetScrollViewData (int id)
	{
		if (scrollViews == null)
		{
			scrollViews = new Hashtable();
		}
		
		// The Hashtable indexer returns null for a missing key, so each id's data is created the
		// first time it is seen and set up with the parameters in force at that moment.
		if (scrollViews[id] == null)
		{
			scrollViews[id] = new ScrollViewData();
			
			var newData = scrollViews[id] as ScrollViewData;
			
			newData.Init(inertiaTime, dragThresh, velThresh, scrollbarWidth);
		}
		
		return scrollViews[id] as ScrollViewData;
	}
	
	public virtual void  Main ()
	{
	}
}
