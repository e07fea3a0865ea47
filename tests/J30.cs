/*
 * Two tests drive the player and camera components through simulated frames and input. The first
 * walks the player into a trigger box that carries a camera override zone. It checks that the
 * primary camera snaps to the zone's camera and locks there. It then walks the player back out and
 * checks that the lock lasts until the zone's cooldown has run. The second feeds mouse axes and a
 * mouse position to four camera helpers and checks their rotations, along with the special
 * camera's off and on cycle.
 */
using UnityEngine;
using Xunit;

public class J30 : Scene
{
	/// <summary>
	/// Holds the left stick for the given seconds, then releases it and runs one more frame, so the
	/// game reads a zero stick before the caller's next step.
	/// </summary>
	static void Walk(Vector2 stick, float seconds)
	{
		ElrilioControlLayer layer = AbstractionGameManager.Instance.controlLayer;
		layer.ControlStickLeft = stick;
		StandIn.Run(seconds);
		layer.ControlStickLeft = Vector2.zero;
		StandIn.Step();
	}

	// After a stay of over 3 s of a 4 s cooldown, the exit waits only for the rest of it.
	[Theory]
	[InlineData(2f, 0f, 1.5f)]
	[InlineData(4f, 3f, 0.5f)]
	public void AnOverrideZoneShowsItsCameraWhileThePlayerIsInside(float cooldown, float stay, float settle)
	{
		Game();
		PlayerBehaviour player = WorldRig.Room(Vector3.zero);
		CameraOverrideZone zone = null;
		StandIn.Build(() =>
		{
			// The box is centred at z 4 with a depth of 2, so it spans z 3 to 5 ahead of the
			// player, who starts at the origin; the test expects 1.2 s of walking forward to put
			// the player inside.
			BoxCollider box = WorldRig.Trigger<BoxCollider>(null, "OverrideZone", "Untagged", new Vector3(0, 1, 4));
			box.size = new Vector3(4, 2, 2);
			zone = box.gameObject.AddComponent<CameraOverrideZone>();
			zone.cinematicCamera = Kit.Add<Camera>(null, "Cinematic");
			zone.cinematicCamera.transform.position = new Vector3(6, 4, 4);
			zone.cinematicCamera.transform.eulerAngles = new Vector3(20, 270, 0);
			zone.cooldownTime = cooldown;
		});
		StandIn.Run(0.1f);
		Assert.False(zone.cinematicCamera.enabled);
		Transform view = player.cameraBehaviour.primaryCamera.transform;
		Walk(new Vector2(0, 1), 1.2f);
		Assert.True(player.cameraBehaviour.cameraLocked);
		Assert.Same(zone, player.controllableActor.currentCameraOverrideZone);
		// While the camera is locked, the primary camera sits exactly at the zone camera's
		// position, and its yaw matches that camera's 270° to three decimals.
		Assert.Equal(new Vector3(6, 4, 4), view.position);
		Assert.Equal(270f, player.cameraBehaviour.camAngleX, 3);
		StandIn.Run(stay);
		// The stick now moves relative to the zone camera's yaw: left walks back out.
		Walk(new Vector2(-1, 0), 0.7f);
		Assert.True(player.cameraBehaviour.cameraLocked);
		// From the moment the player starts walking out, release is expected within 0.7 s plus
		// settle: 2.2 s for the 2 s cooldown with no stay, and 1.2 s for the 4 s cooldown after a
		// 3 s stay.
		StandIn.Run(settle);
		Assert.False(player.cameraBehaviour.cameraLocked);
		Assert.Null(player.controllableActor.currentCameraOverrideZone);
		// Once released, the primary camera goes back to trailing the player at a distance between
		// 3.5 and 4.5.
		Assert.InRange(Vector3.Distance(view.position, player.transform.position), 3.5f, 4.5f);
	}

	[Fact]
	public void SpecialDemoMouseLookAndMouseFollowCameras()
	{
		AbstractionSpecialCamera special = null;
		DemoCamera demo = null;
		MouseLook look = null;
		FollowMousePosition follow = null;
		StandIn.Build(() =>
		{
			special = new GameObject("Special").AddComponent<AbstractionSpecialCamera>();
			special.targetCamera = special.gameObject.AddComponent<Camera>();
			// A mask of 7 lets the test check that SpecialActivate restores the same mask after
			// SpecialDeactivate zeroes it.
			special.targetCamera.cullingMask = 7;
			demo = new GameObject("Demo").AddComponent<DemoCamera>();
			demo.rotatePivot = Kit.Object(null, "Pivot");
			demo.rotateSpeed = 45f;
			look = new GameObject("Look").AddComponent<MouseLook>();
			follow = new GameObject("Follow").AddComponent<FollowMousePosition>();
			follow.mainCamera = Kit.Add<Camera>(null, "Main");
		});
		StandIn.SetAxis("Mouse X", 1f);
		StandIn.SetAxis("Mouse Y", 10f);
		StandIn.SetMousePosition(new Vector3(1280, 360, 0));
		StandIn.Run(1f);
		// One second at Mouse Y 10 ends at a pitch of 300°, which is -60° because Unity reports
		// Euler angles in the range 0 to 360; Mouse X 1 gives a yaw of 30°.
		Assert.Equal(300f, look.transform.localEulerAngles.x, 2);
		Assert.Equal(30f, look.transform.localEulerAngles.y, 2);
		special.SpecialDeactivate();
		Assert.Equal(0, special.targetCamera.cullingMask);
		StandIn.Run(0.3f);
		// The mask drops to zero at once, but the camera itself is disabled only after 0.3 s more
		// have run.
		Assert.False(special.targetCamera.enabled);
		special.SpecialActivate();
		Assert.True(special.targetCamera.enabled);
		Assert.Equal(7, special.targetCamera.cullingMask);
		Assert.Same(demo.rotatePivot.transform, demo.transform.parent);
		// By now 1.3 s have run at 45°/s, which gives 58.5°, inside the 55 to 60 window that
		// leaves room for frame steps.
		Assert.InRange(demo.rotatePivot.transform.eulerAngles.y, 55f, 60f);
		// The mouse at the screen's right edge: the follower turns right by half the view's width.
		Assert.Equal(45.75f, follow.transform.eulerAngles.y, 2);
	}
}
