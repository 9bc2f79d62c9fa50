using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Scene building shared by the tests; the game's scenes are built as the example builds its race.</summary>
static class Scene
{
	/// <summary>A fresh engine with the named scenes registered (empty unless built by the test).</summary>
	public static void Begin(params string[] scenes)
	{
		Loop.Reset();
		MenuBackground.newBikeMat = MenuBackground.newTrackMat = 0;
		AdmobAd.Instance().LastBannerRequest = null;
		LevelManagerMulti.myPlayerNum = 0;
		LevelManagerMulti.showWaitMessage = LevelManagerMulti.showBackdrop = false;
		foreach (string s in scenes) Loop.Register(s, () => { });
	}

	public static GameObject Make(string name, Transform parent = null, params Type[] components)
	{
		return GameplayScene.Make(name, parent, components);
	}

	public static T Add<T>(string name = null) where T : Component
	{
		return (T)Make(name ?? typeof(T).Name, null, typeof(T)).GetComponent(typeof(T));
	}

	public static List<string> Texts(string kind = "Button")
	{
		return GUI.Controls.FindAll(c => c.kind == kind).ConvertAll(c => c.text);
	}

	public static GameObject Named(string name)
	{
		return Array.Find(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == name);
	}

	/// <summary>Holds a key down for the given frames.</summary>
	public static void Hold(KeyCode key, int frames)
	{
		Input.SetKey(key, true);
		Loop.Run(frames * 0.02f, 0.02f);
		Input.SetKey(key, false);
	}

	/// <summary>Presses and releases a key over two frames.</summary>
	public static void Tap(KeyCode key)
	{
		Hold(key, 1);
		Loop.Step(0.02f);
	}

	public static void Clean()
	{
		Assert.Empty(Loop.Errors);
	}
}
