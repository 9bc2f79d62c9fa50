// Stand-in for the Unity engine's player loop and its services (Time, Application, Input, Screen,
// PlayerPrefs, Resources, Debug). Loop is not Unity API: it is what the host (the example or a test)
// calls to register scenes, load one and step frames; scenes are code that creates their objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Loop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static object pendingLoad;
		internal static double clock;
		static List<string> sceneNames = new List<string>();
		static List<Action> sceneBuilders = new List<Action>();

		/// <summary>Script exceptions, printed and kept; the frame goes on as in Unity.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static readonly List<string> Logs = new List<string>();

		/// <summary>Adds a scene in build order: its index is its position.</summary>
		public static void Register(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders.Add(build);
		}

		/// <summary>Makes the object an asset (a prefab): out of the scene, it gets no messages and survives loads.</summary>
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		/// <summary>Loads a scene by name or index now: everything not kept is destroyed first.</summary>
		public static void Load(object level)
		{
			int index = level is int ? (int)level : sceneNames.IndexOf((string)level);
			if (index < 0 || index >= sceneNames.Count)
			{
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keep) go.DestroyNow();
			destroys.RemoveAll(d => d.Key.Gone);
			Application.loadedLevel = index;
			Application.loadedLevelName = sceneNames[index];
			sceneBuilders[index]();
			Send("OnLevelWasLoaded", index);
		}

		public static void Step(float dt)
		{
			clock += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
			Send("Update");
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy && go.rigidbody != null) go.transform.position += go.rigidbody.velocity * Time.deltaTime;
			Send("LateUpdate");
			GUI.BeginFrame();
			Send("OnGUI");
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time) { destroys.Remove(d); if (!d.Key.Gone) d.Key.DestroyNow(); }
			if (pendingLoad != null)
			{
				object level = pendingLoad;
				pendingLoad = null;
				Load(level);
			}
			Input.EndFrame();
		}

		public static void Run(float seconds, float dt)
		{
			for (int i = (int)Math.Round(seconds / dt); i > 0; i--) Step(dt);
		}

		/// <summary>Clicks the index-th control of the last frame showing this text or texture: press, then release.</summary>
		public static bool Click(object content, int index = 0)
		{
			List<GUIControl> found = GUI.Controls.FindAll(k => (content is string && k.text == (string)content) || (k.image != null && k.image == content as Texture));
			if (index >= found.Count) return false;
			GUIControl c = found[index];
			Input.mousePosition = new Vector3(c.rect.center.x, Screen.height - c.rect.center.y, 0);
			Input.SetMouseButton(0, true);
			Step(0.02f);
			Input.SetMouseButton(0, false);
			Step(0.02f);
			return true;
		}

		/// <summary>Sends a message to every active, enabled behaviour (as the host does for OnPlayerConnected).</summary>
		public static void Send(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b)) Call(b, message, args);
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.DestroyNow();
			objects.Clear();
			destroys.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			pendingLoad = null;
			Application.loadedLevel = 0;
			Application.loadedLevelName = null;
			Errors.Clear();
			Logs.Clear();
			clock = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Screen.width = 800;
			Screen.height = 480;
			Input.Reset();
			GUI.Reset();
			PlayerPrefs.DeleteAll();
			AudioListener.pause = false;
			Network.Reset();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		static bool Live(MonoBehaviour b) { return !b.Gone && b.enabled && b.gameObject.activeInHierarchy; }

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The script's method of that name, whatever its access (looked up once per type).</summary>
		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && found == null) found = m;
			return methods[(type, name)] = found;
		}

		/// <summary>Runs a script's message; its exception is printed and kept, as Unity logs it.</summary>
		internal static void Call(Component target, string message, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), message);
			if (m == null) return;
			try
			{
				Invoke(target, m, args);
			}
			catch (Exception e)
			{
				Errors.Add(e);
				Console.Error.WriteLine(message + " of " + target.GetType().Name + ": " + e);
			}
		}

		/// <summary>Invokes with the arguments the method takes; the inner exception is rethrown as it was.</summary>
		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			object[] given = new object[m.GetParameters().Length];
			Array.Copy(args, given, Math.Min(args.Length, given.Length));
			try
			{
				return m.Invoke(target, given);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>The load happens at the end of the frame.</summary>
		public static void LoadLevel(string name) { Loop.pendingLoad = name; }
		public static void LoadLevel(int index) { Loop.pendingLoad = index; }
	}

	public enum KeyCode
	{
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, Escape, Tab, Comma, Period, Plus, Minus, F1
	}

	/// <summary>Input as the host sets it; Down and Up hold only in the frame of the change.</summary>
	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>Pixels, origin bottom left.</summary>
		public static Vector3 mousePosition { get; set; }

		static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }
		public static void SetKey(KeyCode key, bool down) { SetKey(Name(key), down); }
		public static void SetKey(string name, bool down) { if (down) held.Add(name); else held.Remove(name); }
		public static void SetMouseButton(int button, bool down) { SetKey("mouse " + button, down); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return Down(Name(key)); }
		public static bool GetKeyUp(KeyCode key) { return Up(Name(key)); }
		public static bool GetMouseButton(int button) { return GetKey("mouse " + button); }
		public static bool GetMouseButtonDown(int button) { return Down("mouse " + button); }
		public static bool GetMouseButtonUp(int button) { return Up("mouse " + button); }
		static bool Down(string name) { return held.Contains(name) && !before.Contains(name); }
		static bool Up(string name) { return !held.Contains(name) && before.Contains(name); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }

		internal static void EndFrame() { before = new HashSet<string>(held); }
		internal static void Reset() { held.Clear(); before.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static bool showCursor = true;
		public static bool lockCursor;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Resources
	{
		/// <summary>The asset of that name in the Resources folder beside the program; audio files load as an AudioClip.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(file) == path && Array.IndexOf(new[] { ".wav", ".ogg", ".mp3" }, Path.GetExtension(file).ToLowerInvariant()) >= 0)
					return new AudioClip { name = path };
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Loop.Logs.Add(message + ""); }
		public static void LogError(object message) { Loop.Logs.Add("Error: " + message); Console.Error.WriteLine(message); }
	}
}
