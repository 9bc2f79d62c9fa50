// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUILayoutUtility, GUIUtility, Event, GUISkin):
// it draws nothing but records each control of the frame with its screen rect, so the host can read
// the screen, and answers a button in the frame the left mouse button is released over it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>One control drawn this frame: kind, screen rect (top-left origin), text or texture.</summary>
	public class GUIControl
	{
		public string kind;
		public Rect rect;
		public string text;
		public Texture image;
	}

	public class GUIStyle { }
	public class GUISkin : Object { public Font font; }
	public class GUILayoutOption { internal float width; }
	public enum EventType { Repaint }
	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current = new Event();
	}

	public static class GUI
	{
		static GUISkin defaultSkin = new GUISkin(), chosenSkin;
		static Stack<Vector2> groups = new Stack<Vector2>(); // content offsets
		static Stack<Rect> clips = new Stack<Rect>();
		public static List<GUIControl> Controls = new List<GUIControl>();
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;

		/// <summary>Null resets the skin to the default.</summary>
		public static GUISkin skin { get { return chosenSkin ?? defaultSkin; } set { chosenSkin = value; } }

		internal static Vector2 offset { get { return groups.Count > 0 ? groups.Peek() : Vector2.zero; } }
		static Rect clip { get { return clips.Count > 0 ? clips.Peek() : new Rect(-1e6f, -1e6f, 2e6f, 2e6f); } }

		internal static void BeginFrame()
		{
			Controls = new List<GUIControl>();
			groups.Clear();
			clips.Clear();
			Event.current.type = EventType.Repaint;
		}

		internal static void Reset()
		{
			chosenSkin = null;
			defaultSkin = new GUISkin();
			matrix = Matrix4x4.identity;
			color = Color.white;
			BeginFrame();
		}

		/// <summary>Opens a group whose content starts at contentOrigin (relative to the open group) and is clipped to area.</summary>
		internal static void Push(Vector2 contentOrigin, Rect area)
		{
			clips.Push(Visible(area));
			groups.Push(offset + contentOrigin);
		}

		/// <summary>The part of a rect of the open group that its clip shows, in GUI space (empty: zero size).</summary>
		static Rect Visible(Rect r)
		{
			Vector2 o = offset;
			Rect c = clip;
			float x = Math.Max(c.x, r.x + o.x), y = Math.Max(c.y, r.y + o.y);
			return new Rect(x, y, Math.Max(0, Math.Min(c.xMax, r.xMax + o.x) - x), Math.Max(0, Math.Min(c.yMax, r.yMax + o.y) - y));
		}

		internal static void Pop()
		{
			groups.Pop();
			clips.Pop();
		}

		/// <summary>Records a visible control and tells whether the left button was released over it.</summary>
		static bool Record(string kind, Rect position, string text, Texture image)
		{
			Rect v = Visible(position);
			if (v.width <= 0 || v.height <= 0) return false;
			Vector3 a = matrix.MultiplyPoint(new Vector3(v.x, v.y, 0)), b = matrix.MultiplyPoint(new Vector3(v.xMax, v.yMax, 0));
			Controls.Add(new GUIControl { kind = kind, rect = new Rect(a.x, a.y, b.x - a.x, b.y - a.y), text = text, image = image });
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector2 m = matrix.inverse.MultiplyPoint(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
			return v.Contains(m);
		}

		public static bool Button(Rect position, string text) { return Record("Button", position, text, null); }
		public static bool Button(Rect position, Texture image) { return Record("Button", position, null, image); }
		public static void Label(Rect position, string text) { Record("Label", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, null, image); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			return BeginScrollView(position, scrollPosition, viewRect);
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			return BeginScrollView(position, scrollPosition, viewRect);
		}

		/// <summary>Clamps the scroll position to the content, then offsets the content by it and clips it to the view.</summary>
		static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Vector2 s = new Vector2(Mathf.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width)),
				Mathf.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height)));
			Push(new Vector2(position.x - viewRect.x - s.x, position.y - viewRect.y - s.y), position);
			return s;
		}

		public static void EndScrollView() { Pop(); }
	}

	public static class GUIUtility
	{
		/// <summary>Adds the open groups' offsets.</summary>
		public static Vector2 GUIToScreenPoint(Vector2 guiPoint) { return guiPoint + GUI.offset; }
	}

	public static class GUILayoutUtility
	{
		internal static Rect last;
		public static Rect GetLastRect() { return last; }
	}

	/// <summary>Areas stack controls vertically: buttons have a fixed height, labels wrap at a fixed character width.</summary>
	public static class GUILayout
	{
		const float ButtonHeight = 20, CharWidth = 7, LineHeight = 15;
		static float cursor, width;
		static Stack<float[]> areas = new Stack<float[]>();
		static Stack<float> verticals = new Stack<float>();

		public static void BeginArea(Rect screenRect)
		{
			areas.Push(new[] { cursor, width });
			GUI.Push(new Vector2(screenRect.x, screenRect.y), screenRect);
			cursor = 0;
			width = screenRect.width;
		}

		public static void EndArea()
		{
			GUI.Pop();
			float[] a = areas.Pop();
			cursor = a[0];
			width = a[1];
		}

		public static void BeginVertical() { verticals.Push(cursor); }
		public static void EndVertical() { float top = verticals.Pop(); GUILayoutUtility.last = new Rect(0, top, width, cursor - top); }

		static Rect Next(float w, float h)
		{
			GUILayoutUtility.last = new Rect(0, cursor, w, h);
			cursor += h;
			return GUILayoutUtility.last;
		}

		public static bool Button(string text) { return GUI.Button(Next(width, ButtonHeight), text); }

		public static void Label(string text, params GUILayoutOption[] options)
		{
			float w = options.Length > 0 ? options[0].width : width;
			int perLine = Math.Max(1, (int)(w / CharWidth));
			GUI.Label(Next(w, Math.Max(1, (text.Length + perLine - 1) / perLine) * LineHeight), text);
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
	}
}
