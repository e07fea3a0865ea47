/*
 * Checks the input path in three parts: ElrilioControlLayer's push and release calls,
 * ElrilioControlTouch feeding sticks and on-screen buttons into that layer, and managerTouchUI
 * sliding its pad with the manager's touch mode. The pressed and released flags last one frame,
 * while held lasts until release. Touch scenes are built inside StandIn.Build with cameras tagged
 * by managerTouchScreenCamera IDs, which the manager picks up as touchScreenCamera and
 * touchScreenUICamera.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class J11 : Scene
{
	[Fact]
	public void ControlLayerPressAndReleaseLastOneFrame()
	{
		ElrilioControlLayer layer = Game().controlLayer;
		layer.pushButtonA();
		layer.pushButtonDPadLeft();
		Assert.True(layer.buttonPressed.A && layer.buttonHeld.A && layer.buttonPressed.DPadLeft);
		// One step clears the one-frame pressed flags but leaves held set.
		StandIn.Step();
		Assert.False(layer.buttonPressed.A || layer.buttonPressed.DPadLeft);
		Assert.True(layer.buttonHeld.A);
		layer.releaseButtonA();
		layer.releaseButtonDPadLeft();
		Assert.True(layer.buttonReleased.A && layer.buttonReleased.DPadLeft);
		Assert.False(layer.buttonHeld.A);
		StandIn.Step();
		Assert.False(layer.buttonReleased.A || layer.buttonReleased.DPadLeft);
	}

	[Fact]
	public void TouchFeedsSticksAndTapsOnScreenButtons()
	{
		AbstractionGameManager manager = Game();
		Object.Instantiate(Scenes.PlayerPrefab());
		ElrilioControlTouch touch = null;
		StandIn.Build(() =>
		{
			Camera camera = new GameObject("TouchCamera").AddComponent<Camera>();
			camera.transform.position = new Vector3(100, 0, 0);
			camera.gameObject.AddComponent<managerTouchScreenCamera>().cameraID = 0;
			// The button collider sits 5 units straight ahead of the camera at x = 100, so a click
			// at screen centre lands on it and holds A.
			new GameObject("ButtonA").AddComponent<BoxCollider>().transform.position = new Vector3(100, 0, 5);
			touch = Kit.Fill(new GameObject("Touch").AddComponent<ElrilioControlTouch>());
			touch.touchCamera = camera;
			touch.joystickLeft = touch.gameObject.AddComponent<Joystick>();
			touch.joystickRight = Kit.Add<Joystick>(touch.gameObject, "Right");
		});
		touch.joystickLeft.axisOutput = new Vector2(0.5f, -1f);
		touch.joystickRight.axisOutput = new Vector2(1f, 0f);
		StandIn.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
		StandIn.MouseDown(0);
		StandIn.Step();
		Assert.Same(touch.touchCamera, manager.touchScreenCamera);
		Assert.Equal(new Vector2(0.5f, -1f), manager.controlLayer.ControlStickLeft);
		// The right stick's x of 1 reaches the control layer as 0.3, while the left stick passes
		// through unchanged.
		Assert.Equal(new Vector2(0.3f, 0f), manager.controlLayer.ControlStickRight);
		Assert.True(manager.controlLayer.buttonHeld.A);
		StandIn.MouseUp(0);
		StandIn.Step();
		Assert.False(manager.controlLayer.buttonHeld.A);

		touch.PressButtonB();
		StandIn.Step();
		Assert.True(manager.controlLayer.buttonHeld.B);
		// A second PressButtonB clears held B at once, with no step in between, so the call
		// toggles.
		touch.PressButtonB();
		Assert.False(manager.controlLayer.buttonHeld.B);
		touch.PressButtonZL();
		StandIn.Run(0.1f);
		Assert.True(manager.controlLayer.buttonHeld.ZL);
		// ZL is still held 0.1 s after the tap and is released by 0.25 s, so the press is timed.
		StandIn.Run(0.15f);
		Assert.False(manager.controlLayer.buttonHeld.ZL);
	}

	[Fact]
	public void TouchPadSlidesDownAndBack()
	{
		AbstractionGameManager manager = Game();
		managerTouchUI pad = null;
		StandIn.Build(() =>
		{
			Camera camera = new GameObject("TouchCamera").AddComponent<Camera>();
			camera.gameObject.AddComponent<managerTouchScreenCamera>().cameraID = 0;
			Kit.Add<Camera>(null, "TouchUICamera").gameObject.AddComponent<managerTouchScreenCamera>().cameraID = 1;
			pad = Kit.Fill(new GameObject("TouchUI").AddComponent<managerTouchUI>());
		});
		manager.touchUIUsageMode = 0;
		StandIn.Run(1.3f, 0.035f);
		Assert.Equal(-600f, pad.imageTechPad.rectTransform.localPosition.y);
		Assert.True(manager.touchScreenCamera.enabled);
		Assert.NotNull(manager.touchScreenUICamera);
		manager.touchUIUsageMode = 1;
		StandIn.Run(1.3f, 0.035f);
		Assert.Equal(0f, pad.imageTechPad.rectTransform.localPosition.y);
		Assert.False(manager.touchScreenCamera.enabled);
	}
}
