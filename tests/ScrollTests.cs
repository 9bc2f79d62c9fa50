using System.Reflection;
using UnityEngine;
using Xunit;

public class ScrollTests
{
	// A fresh program: no scroll view data yet, default parameters, identity GUI matrix.
	static void Fresh()
	{
		Scene.Begin();
		typeof(GUIDrag).GetField("scrollViews", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GUIDrag.ChangeParameters(1, 15, 20, 16);
		GUIDrag.UpdateGuiMatrixScale();
	}

	// Press at (x, y) in GUI coordinates (top left), move by dy over frames of 10 px, release after
	// holding still or at once.
	static void Drag(float x, float y, float dy, bool fling = false)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Input.SetMouseButton(0, true);
		Loop.Step(0.02f);
		for (float moved = 0; System.Math.Abs(moved) < System.Math.Abs(dy); moved += System.Math.Sign(dy) * 10)
		{
			Input.mousePosition += new Vector3(0, -System.Math.Sign(dy) * 10, 0);
			Loop.Step(0.02f);
		}
		if (!fling) Loop.Step(0.02f);
		Input.SetMouseButton(0, false);
		Loop.Step(0.02f);
	}

	[Fact]
	public void DragScrollsTapPressesAndFlingGlides()
	{
		Fresh();
		InputDemo demo = Scene.Add<InputDemo>();
		Loop.Run(0.1f, 0.02f);
		Drag(400, 300, -100);
		Assert.InRange(demo.scrollPosition0.y, 80, 100);
		Assert.Empty(Loop.Logs);

		float y = demo.scrollPosition0.y;
		Assert.True(Loop.Click("Button 10"));
		Assert.Equal("Button 10 pressed!", Assert.Single(Loop.Logs));
		Assert.Equal(y, demo.scrollPosition0.y);

		Drag(400, 300, -50, true);
		float released = demo.scrollPosition0.y;
		Loop.Run(0.5f, 0.02f);
		Assert.True(demo.scrollPosition0.y > released + 50);
		Loop.Run(0.6f, 0.02f);
		float rest = demo.scrollPosition0.y;
		Loop.Run(0.5f, 0.02f);
		Assert.Equal(rest, demo.scrollPosition0.y);
		Assert.Single(Loop.Logs);

		// The vertical scrollbar strip at the right edge does not drag.
		Drag(Screen.width - 5, 300, -100);
		Assert.Equal(rest, demo.scrollPosition0.y);
		Scene.Clean();
	}

	[Fact]
	public void TwoViewsScrollOnTheirOwn()
	{
		Fresh();
		DualTextDemo demo = Scene.Add<DualTextDemo>();
		Loop.Run(0.1f, 0.02f);
		Drag(400, 100, -100);
		Assert.True(demo.scrollPosition0.y > 50);
		Assert.Equal(0, demo.scrollPosition1.y);
		Drag(400, 400, -60);
		Assert.True(demo.scrollPosition1.y > 30);
		Scene.Clean();
	}

	[Fact]
	public void ChangeParametersAndGuiMatrixScaleTakeEffect()
	{
		Fresh();
		GUIDrag.ChangeParameters(1, 40, 20, 16);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 2, 1));
		GUIDrag.UpdateGuiMatrixScale();
		GUI.matrix = Matrix4x4.identity;
		InputDemo demo = Scene.Add<InputDemo>();
		Loop.Run(0.1f, 0.02f);
		Drag(400, 300, -70); // 35 px in GUI space: under the threshold of 40
		Assert.Equal(0, demo.scrollPosition0.y);
		Drag(400, 300, -200); // 100 px in GUI space
		Assert.InRange(demo.scrollPosition0.y, 50, 100);
		Scene.Clean();
	}
}
