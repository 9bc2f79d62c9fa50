/*
 * Drives the demo scripts through the stub engine and checks what they do. Every test starts with
 * Scene.Begin and ends with Scene.Clean. In between it builds objects with Scene.Add, Scene.Make
 * and Loop.Prefab, advances time with Loop.Step or Loop.Run, and feeds keys, axes and mouse state
 * through Input, Scene.Tap and Scene.Hold. It then asserts positions, rotations, GUI controls and
 * loaded scenes. A failing assertion skips Scene.Clean.
 */
using UnityEngine;
using Xunit;

public class DemoTests
{
	/// <summary>
	/// Registered as the builder of each gallery scene, so Loop.Load runs it. It gives the gallery
	/// three items whose models are prefabs named Model0 to Model2.
	/// </summary>
	static void Gallery()
	{
		gallery_script gallery = Scene.Add<gallery_script>();
		gallery.gallery_items = new gallery_item[3];
		for (int i = 0; i < 3; i++)
			gallery.gallery_items[i] = new gallery_item { name = "Item" + i, model = Loop.Prefab(new GameObject("Model" + i)).transform };
	}

	/// <summary>
	/// Instantiate appends "(Clone)" to the name, which is how a model's placed copy is found here.
	/// </summary>
	static float X(int item)
	{
		return Scene.Named("Model" + item + "(Clone)").transform.position.x;
	}

	[Fact]
	public void GallerySlidesOneItemAtATimeWithCaptionAndSpin()
	{
		Scene.Begin();
		foreach (string scene in new[] { "gallery", "gallery 2", "gallery 3" }) Loop.Register(scene, Gallery);
		Loop.Load("gallery 3");
		Loop.Step(0.02f);
		// After one frame the items stand 2 apart with item 0 at x 0.
		Assert.Equal(new[] { 0f, 2f, 4f }, new[] { X(0), X(1), X(2) });
		Assert.True(Loop.Click("Previous")); // already at the first item
		Loop.Run(0.4f, 0.02f);
		Assert.Equal(0, X(0));

		Loop.Click("Next");
		Loop.Click("Next");
		Loop.Run(0.1f, 0.02f);
		// Two Next clicks in a row: after 0.1 s item 1 is still between 1.5 and 1, so the gallery
		// moves one item per slide.
		Assert.InRange(X(1), 1, 1.5f); // sliding to item 1 first, not straight to item 2
		Loop.Run(0.6f, 0.02f);
		Assert.Equal(0, X(2));
		// With item 2 centred, item 0 is at -4, so each item shifts 2 to the left per step.
		Assert.Equal(-4, X(0));
		Assert.Equal(Enumerable9("Item2"), Scene.Texts("Label"));
		Assert.Equal(new Rect(200, 100, 400, 100), GUI.Controls.FindLast(c => c.kind == "Label").rect);
		// The spin is 26 degrees per second of Time.time, wrapped at 360 and checked to two
		// decimals. Once rotate is false, one frame leaves the angle at 90.
		Assert.Equal(Time.time * 26 % 360, Scene.Named("Model1(Clone)").transform.eulerAngles.y, 2);
		((gallery_script)Scene.Named("gallery_script").GetComponent(typeof(gallery_script))).rotate = false;
		Loop.Step(0.02f);
		Assert.Equal(90, Scene.Named("Model1(Clone)").transform.eulerAngles.y, 3);

		string[] scenes = { "Items", "gallery", "Animations", "gallery 2", "Shells", "gallery 3" };
		// The array holds button and scene pairs: clicking scenes[i] must load scenes[i + 1], so
		// the loop steps by 2 and makes three clicks.
		for (int i = 0; i < 6; i += 2)
		{
			Loop.Step(0.02f);
			Assert.True(Loop.Click(scenes[i]));
			Assert.Equal(scenes[i + 1], Application.loadedLevelName);
		}
		Scene.Clean();
	}

	/// <summary>
	/// Builds the nine-entry caption list the Label check expects.
	/// </summary>
	static string[] Enumerable9(string text)
	{
		return new[] { text, text, text, text, text, text, text, text, text };
	}

	[Fact]
	public void TrackEditorSpawnsMovesAndTurnsPieces()
	{
		Scene.Begin();
		MakeTrack maker = Scene.Add<MakeTrack>();
		maker.curvePiece = Loop.Prefab(new GameObject("Curve"));
		maker.straightPiece = Loop.Prefab(new GameObject("Straight"));
		maker.transform.position = new Vector3(1, 2, 3);
		Loop.Step(0.02f);
		Scene.Tap(KeyCode.C);
		Transform curve = Scene.Named("GridPiece1").transform;
		// A new piece appears at the maker's position.
		Assert.Equal(new Vector3(1, 2, 3), curve.position);
		Scene.Tap(KeyCode.UpArrow);
		Scene.Tap(KeyCode.K);
		Scene.Tap(KeyCode.RightArrow);
		// Up, K and Right move it from (1, 2, 3) to (20.6, 2, 101): x grows by 19.6 and z by 98.
		Assert.Equal(new Vector3(20.6f, 2, 101), curve.position);

		Scene.Tap(KeyCode.S);
		Transform straight = Scene.Named("GridPiece2").transform;
		Assert.Equal(curve.position, straight.position);
		Input.SetKey(KeyCode.LeftShift, true);
		Scene.Tap(KeyCode.UpArrow);
		Input.SetKey(KeyCode.LeftShift, false);
		Scene.Tap(KeyCode.L);
		Scene.Tap(KeyCode.DownArrow);
		Scene.Tap(KeyCode.LeftArrow);
		// Shift-Up, L, Down and Left take the straight piece from (20.6, 2, 101) to (-77.4, 21.6,
		// 3): x falls by 98, y rises by 19.6 and z falls by 98.
		Assert.Equal(new Vector3(-77.4f, 21.6f, 3), straight.position);
		Scene.Tap(KeyCode.Q);
		Assert.Equal(new Vector3(0, 0, 90), straight.eulerAngles);
		Scene.Tap(KeyCode.A);
		Scene.Tap(KeyCode.Z);
		// Q, then A, then Z each multiply onto the right of the rotation, so every later turn is
		// about the piece's own axes.
		Assert.Equal(Quaternion.Euler(0, 0, 90) * Quaternion.Euler(0, 90, 0) * Quaternion.Euler(90, 0, 0) * Vector3.forward, straight.forward);

		Scene.Tap(KeyCode.R);
		Scene.Tap(KeyCode.C);
		// After R, the next C again makes a piece named GridPiece1, so two of them exist.
		Assert.Equal(2, System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "GridPiece1").Length);
		Scene.Hold(KeyCode.Comma, 4);
		Scene.Hold(KeyCode.Period, 1);
		// Four frames of Comma and one of Period take the maker's y from 2 to 0.5, a net change of
		// -1.5.
		Assert.Equal(0.5f, maker.transform.position.y, 4);
		Scene.Clean();
	}

	[Fact]
	public void FreeFlyCameraLooksMovesAndLocksTheCursor()
	{
		Scene.Begin();
		simpleMove fly = Scene.Add<simpleMove>();
		Input.SetAxis("Vertical", 1);
		Input.SetKey("q", true);
		Loop.Run(1, 0.02f);
		Input.SetAxis("Vertical", 0);
		Input.SetAxis("Horizontal", 1);
		Input.SetKey("e", true); // e wins over q
		Loop.Run(0.5f, 0.02f);
		Assert.Equal(new Vector3(5, 5, 10), fly.transform.position);

		Input.SetAxis("Mouse X", 2);
		Input.SetAxis("Mouse Y", 30);
		Loop.Run(0.1f, 0.02f);
		// Mouse X 2 for five frames gives a yaw of 50, while Mouse Y 30 would tilt past 90 and is
		// held there.
		Assert.Equal(50, fly.rotationX);
		Assert.Equal(90, fly.rotationY); // pitch clamped
		Assert.Equal(Quaternion.AngleAxis(50, Vector3.up) * Quaternion.AngleAxis(90, Vector3.left) * Vector3.forward, fly.transform.forward);
		Scene.Tap(KeyCode.Tab);
		Loop.Run(0.1f, 0.02f);
		// After Tab the same mouse input for five more frames leaves the yaw at 50.
		Assert.Equal(50, fly.rotationX);

		Scene.Tap(KeyCode.F1);
		Assert.True(Screen.lockCursor && !Screen.showCursor);
		Scene.Tap(KeyCode.F1);
		Assert.True(!Screen.lockCursor && Screen.showCursor);
		Scene.Clean();
	}

	/// <summary>
	/// Tagged MainCamera so that Camera.main finds it.
	/// </summary>
	static Camera MainCamera(Vector3 position)
	{
		GameObject cam = Scene.Make("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = position;
		return cam.GetComponent<Camera>();
	}

	[Fact]
	public void OrbitCameraCirclesItsTargetAndLooksAtIt()
	{
		Scene.Begin();
		CarCamAround orbit = Scene.Add<CarCamAround>();
		orbit.target = Scene.Make("Bike").transform;
		Loop.Run(3, 0.02f);
		// After 3 s the wanted angle is -45 - 3 × 30 = -135 degrees: 5 behind the target, 1.25 up; the
		// camera eases after it a few frames behind.
		Vector3 wanted = new Vector3(3.536f, 1.25f, 3.536f);
		Assert.InRange(Vector3.Distance(wanted, orbit.transform.position), 0, 0.5f);
		// The target stays at the origin, so looking at it means forward is the negated,
		// normalised position.
		Assert.InRange(Vector3.Distance(-orbit.transform.position.normalized, orbit.transform.forward), 0, 0.01f);
		Scene.Clean();
	}

	[Fact]
	public void CameraRigAimsAtItsTargetZoomsAndMoves()
	{
		Scene.Begin();
		Camera cam = MainCamera(new Vector3(0, 0, -10));
		RotateCamera rig = Scene.Add<RotateCamera>();
		rig.target = Scene.Make("Target").transform;
		rig.target.position = new Vector3(10, 0, 0);
		Scene.Hold(KeyCode.Plus, 3);
		Scene.Hold(KeyCode.Minus, 1);
		// The default field of view of 60 ends at 58 after a net two frames of Plus.
		Assert.Equal(58, cam.fieldOfView);
		// The camera at (0, 0, -10) faces the target at (10, 0, 0), a direction of (10, 0, 10).
		Assert.Equal(new Vector3(10, 0, 10).normalized, cam.transform.forward);
		foreach (KeyCode key in new[] { KeyCode.Y, KeyCode.J, KeyCode.U }) Scene.Hold(key, 2);
		foreach (KeyCode key in new[] { KeyCode.H, KeyCode.G, KeyCode.T }) Scene.Hold(key, 1);
		// Each axis gets a net of one frame of movement and ends at 1.
		Assert.Equal(new Vector3(1, 1, 1), rig.transform.position);
		Scene.Clean();
	}

	[Fact]
	public void SpinnersTurnAtTheirRates()
	{
		Scene.Begin();
		Camera cam = MainCamera(Vector3.zero);
		Scene.Add<RotateCam>();
		Rotatebike bike = Scene.Add<Rotatebike>();
		rotate spinner = Scene.Add<rotate>();
		spinner.rotateAmount = new Vector3(0, 1, 0);
		spinner.movespeed = 2;
		Rotate2 random = Scene.Add<Rotate2>();
		random.speed = new Vector3(0, 90, 0);
		Loop.Step(0.02f);
		float start = random.transform.eulerAngles.y;
		Loop.Run(0.98f, 0.02f);
		// RotateCam and Rotatebike: -0.1 degree a frame; rotate: 20 degrees and 2 units up a second.
		Assert.Equal(355, cam.transform.eulerAngles.z, 2);
		Assert.Equal(355, bike.transform.eulerAngles.y, 2);
		Assert.Equal(20, spinner.transform.eulerAngles.y, 2);
		Assert.Equal(2, spinner.transform.position.y, 3);
		// The start angle is read after the first frame, then 0.98 s at 90 degrees a second is
		// added.
		Assert.Equal((start + 90 * 0.98f) % 360, random.transform.eulerAngles.y, 0.01);
		Scene.Clean();
	}

	[Fact]
	public void FadeTextureFadesAfterALoadAndGoes()
	{
		Scene.Begin();
		Texture2D splash = new Texture2D();
		Loop.Register("Level", () => Scene.Add<FadeTexture>().theTexture = splash);
		Loop.Run(1, 0.1f);
		Loop.Load("Level");
		Loop.Run(0.5f, 0.1f);
		// The level loads at 1 s; 0.5 s later the alpha is 0.5, and after another 1 s it is 0.
		Assert.Equal(0.5f, GUI.color.a, 3);
		Assert.Same(splash, GUI.Controls[0].image);
		Loop.Run(1, 0.1f);
		Assert.Equal(0, GUI.color.a);
		Loop.Run(1.8f, 0.1f);
		Assert.Empty(GUI.Controls);
		Scene.Clean();
	}

	[Fact]
	public void ClickOnAColliderFiresParticlesForTwelveSeconds()
	{
		Scene.Begin();
		MainCamera(new Vector3(0, 0, -10));
		Scene.Make("Box", null, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		Scene.Add<FireParticles4>().ParticleA = Loop.Prefab(new GameObject("Spark"));
		Input.mousePosition = new Vector3(10, 10, 0); // misses the box
		Input.SetMouseButton(0, true);
		Loop.Step(0.02f);
		Input.SetMouseButton(0, false);
		Loop.Step(0.02f);
		Assert.Null(Scene.Named("Spark(Clone)"));
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Input.SetMouseButton(0, true);
		Loop.Step(0.02f);
		Input.SetMouseButton(0, false);
		// The ray through the screen centre from (0, 0, -10) meets the 2-unit box at its front
		// face, z = -1.
		Assert.Equal(new Vector3(0, 0, -1), Scene.Named("Spark(Clone)").transform.position);
		Loop.Run(11.9f, 0.1f);
		Assert.NotNull(Scene.Named("Spark(Clone)"));
		Loop.Run(0.2f, 0.1f);
		// The spark lives 12 s: it is still there at 11.9 s and gone by 12.1 s.
		Assert.Null(Scene.Named("Spark(Clone)"));
		Scene.Clean();
	}

	[Fact]
	public void ScrollingShaderTimerFollowsSpeedAndDirection()
	{
		Scene.Begin();
		SetScrollSpeed belt = (SetScrollSpeed)Scene.Make("Belt", null, typeof(Renderer), typeof(SetScrollSpeed)).GetComponent(typeof(SetScrollSpeed));
		belt.renderer.material = new Material();
		belt.speed = 2;
		Loop.Run(1, 0.1f);
		belt.flipDirection = true;
		Loop.Run(0.5f, 0.1f);
		// Speed 2 for 1 s, then reversed for 0.5 s: 2 - 1 = 1.
		Assert.Equal(1, belt.renderer.material.GetFloat("_EnvTimer"), 4);
		Scene.Clean();
	}
}
