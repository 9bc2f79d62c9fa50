// The start: plays the host's part that Unity plays for the game. It builds the "GameplayLevel" scene
// in code (scene files are not part of the sources), loads level 1 as the level select would, and rides
// the race: each frame the rider heads for the next cube marker, standing in for the player's steering.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Loop.Register("GameplayLevel", () => GameplayScene.Build(2, 6));
		ScalingDemo.currentLevel = 1;
		Loop.Load("GameplayLevel");
		LevelManager manager = GameplayScene.Manager();
		string time = "", message = "";
		for (int frame = 0; frame < 4000 && GUI.Controls.Find(c => c.text == "Main Menu") == null; frame++)
		{
			Loop.Step(0.02f);
			GameplayScene.Steer(60);
			if (manager.timeTextObj.guiText.text != time) Console.WriteLine("[{0,6:F2}s] time:    {1}", Time.time, time = manager.timeTextObj.guiText.text);
			if (manager.messageTextObj.guiText.text != message) Console.WriteLine("[{0,6:F2}s] message: {1}", Time.time, message = manager.messageTextObj.guiText.text);
		}
		List<GUIControl> buttons = GUI.Controls.FindAll(c => c.kind == "Button");
		Console.WriteLine("buttons: " + string.Join(", ", buttons.ConvertAll(c => c.text)));
		foreach (Exception e in Loop.Errors) Console.WriteLine("script error: " + e.Message);
		return buttons.Exists(c => c.text == "Main Menu") ? 0 : 1;
	}
}

/// <summary>The objects of the "GameplayLevel" scene, with the inspector fields a scene would hold.</summary>
public static class GameplayScene
{
	public static int nextPiece;
	static LevelManager manager;

	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
		}
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static Material[] Materials(params Color[] colors)
	{
		return Array.ConvertAll(colors, c => new Material { name = c.ToString(), color = c });
	}

	/// <summary>A track prefab: GridPiece1..N round a ring, spacing apart, each with child 3 holding two cube
	/// markers and two stripe renderers; StartPoint at GridPiece1.</summary>
	public static GameObject Track(string name, int pieces, float spacing)
	{
		GameObject track = Make(name, null);
		float radius = spacing / 2 / (float)Math.Sin(Math.PI / pieces);
		for (int i = 0; i < pieces; i++)
		{
			Transform piece = Make("GridPiece" + (i + 1), track.transform).transform;
			piece.localPosition = new Vector3(radius * (float)Math.Cos(2 * Math.PI * i / pieces), 0, radius * (float)Math.Sin(2 * Math.PI * i / pieces));
			for (int k = 0; k < 3; k++) Make("Part" + k, piece);
			Transform markers = Make("Markers", piece).transform;
			Make("Cube1", markers).transform.localPosition = new Vector3(0, 0, -2);
			Make("Cube2", markers).transform.localPosition = new Vector3(0, 0, 2);
			Make("Stripe1", markers, typeof(Renderer));
			Make("Stripe2", markers, typeof(Renderer));
		}
		Make("StartPoint", track.transform).transform.localPosition = track.transform.GetChild(0).localPosition;
		return Loop.Prefab(track);
	}

	public static GameObject Rider(Transform parent)
	{
		GameObject rider = Make("Bike", parent, typeof(Rigidbody), typeof(CarControleScript));
		Make("Body", rider.transform, typeof(Renderer));
		Make("Wheels", rider.transform, typeof(Renderer));
		return rider;
	}

	public static Transform Text(string name)
	{
		return Make(name, null, typeof(GUIText)).transform;
	}

	public static Transform Joystick(string name)
	{
		return Make(name, null, typeof(GUITexture)).transform;
	}

	public static LevelManager Build(int tracks, int pieces)
	{
		nextPiece = 2;
		Make("Main Camera", null, typeof(Camera), typeof(AudioSource)).tag = "MainCamera";
		manager = (LevelManager)Make("LevelManager", null, typeof(LevelManager)).GetComponent(typeof(LevelManager));
		manager.levelTracks = new GameObject[tracks];
		for (int i = 0; i < tracks; i++) manager.levelTracks[i] = Track("Track" + (i + 1), pieces, 100);
		manager.playerT = Rider(null).transform;
		manager.timeTextObj = Text("TimeText");
		manager.messageTextObj = Text("MessageText");
		manager.joystickBgd = Joystick("JoystickBgd");
		manager.joystickMtl = Joystick("JoystickMtl");
		manager.bikeMaterials = Materials(Color.red, Color.green, new Color(0, 0, 1));
		manager.trackMaterials = Materials(Color.white, Color.magenta);
		manager.startMat = Materials(Color.black)[0];
		manager.cubePos1 = new Vector3[pieces];
		manager.cubePos2 = new Vector3[pieces];
		return manager;
	}

	public static LevelManager Manager()
	{
		return manager;
	}

	/// <summary>Points the rider at the next cube marker at the given speed, as a player steering would.</summary>
	public static void Steer(float speed)
	{
		Steer(manager.playerT, manager.startPoint.parent, speed);
	}

	/// <summary>Points the rider at the first cube marker of GridPiece nextPiece; once there, at the next piece's.</summary>
	public static void Steer(Transform rider, Transform track, float speed)
	{
		Vector3 goal = track.FindChild("GridPiece" + nextPiece).GetChild(3).GetChild(0).position;
		if (Vector3.Distance(rider.position, goal) < 2)
		{
			nextPiece = nextPiece % (track.childCount - 1) + 1;
			goal = track.FindChild("GridPiece" + nextPiece).GetChild(3).GetChild(0).position;
		}
		rider.rigidbody.velocity = (goal - rider.position).normalized * speed;
	}
}
