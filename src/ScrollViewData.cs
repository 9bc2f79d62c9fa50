using System;
using UnityEngine;

/// <summary>
/// Drag state of one GUIDrag scroll view. A press inside the view (not on a visible scrollbar strip)
/// is followed; once it moves past dragThresh pixels it becomes a drag and the content follows the
/// pointer. A drag released faster than velThresh pixels per second glides on and slows to rest over
/// inertiaTime seconds; a new press stops it.
/// </summary>
[Serializable]
public class ScrollViewData
{
	float inertiaTime;
	float dragThresh;
	float velThresh;
	float scrollbarWidth;

	Vector2 offset;
	Rect bounds;
	Vector2 scrollPosition;
	bool horizontalVisible;
	bool verticalVisible;

	bool pressed;
	bool dragging;
	Vector2 pressPoint;
	Vector2 lastPoint;
	Vector2 velocity;
	float glideLeft;

	public void Init(float newInertiaTime, float newDragThresh, float newVelThresh, float newScrollbarWidth)
	{
		inertiaTime = newInertiaTime;
		dragThresh = newDragThresh;
		velThresh = newVelThresh;
		scrollbarWidth = newScrollbarWidth;
	}

	public void UpdateOffset(Vector2 newOffset)
	{
		offset = newOffset;
	}

	public void UpdateBounds(Rect newBounds)
	{
		bounds = newBounds;
	}

	public void UpdateScrollPosition(Vector2 newPosition)
	{
		scrollPosition = newPosition;
	}

	public void SetScrollbarsVisible(bool horizontal, bool vertical)
	{
		horizontalVisible = horizontal;
		verticalVisible = vertical;
	}

	// The pointer in the coordinates of the view's bounds.
	Vector2 Pointer()
	{
		Vector3 p = GUIDrag.GetInverseGuiMatrix().MultiplyPoint(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
		return new Vector2(p.x - offset.x, p.y - offset.y);
	}

	bool OnScrollbar(Vector2 p)
	{
		return (verticalVisible && p.x >= bounds.xMax - scrollbarWidth) || (horizontalVisible && p.y >= bounds.yMax - scrollbarWidth);
	}

	public void ScrollUpdate()
	{
		Vector2 p = Pointer();
		if (Input.GetMouseButtonDown(0))
		{
			glideLeft = 0;
			pressed = bounds.Contains(p) && !OnScrollbar(p);
			dragging = false;
			pressPoint = p;
			lastPoint = p;
		}
		else if (pressed && Input.GetMouseButton(0))
		{
			if (!dragging && (p - pressPoint).magnitude > dragThresh)
			{
				dragging = true;
			}
			if (dragging)
			{
				scrollPosition = scrollPosition - (p - lastPoint);
				velocity = Time.deltaTime > 0 ? (p - lastPoint) / Time.deltaTime : Vector2.zero;
			}
			lastPoint = p;
		}
		else if (pressed)
		{
			pressed = false;
			glideLeft = dragging && velocity.magnitude > velThresh ? inertiaTime : 0;
		}
		else if (glideLeft > 0)
		{
			// The glide speed falls linearly from the release speed to zero.
			float dt = Mathf.Min(Time.deltaTime, glideLeft);
			scrollPosition = scrollPosition - velocity * (glideLeft / inertiaTime * dt);
			glideLeft -= dt;
		}
	}

	public Vector2 GetNewScrollPosition()
	{
		return scrollPosition;
	}

	// A press that turned into a drag presses no control.
	public bool CheckInput(bool rawInput)
	{
		return rawInput && !dragging;
	}
}
