/*
 * Checks player movement and the follow camera. Start builds a fresh manager and an empty story
 * slot and puts the player at (1, 0, 1) with the given yaw. The tests then set the control layer's
 * sticks directly and run timed frames. Distances are compared to one decimal, so they test speeds
 * rather than exact positions.
 */
using UnityEngine;
using Xunit;

public class J14 : Scene
{
	AbstractionGameManager manager;
	PlayerBehaviour Player => PlayerRig.player;

	void Start(float yaw)
	{
		manager = Game();
		PlayerRig.Save(0);
		PlayerRig.Spawn(new Vector3(1, 0, 1), yaw);
	}

	// Spawned facing east: stick up walks east, the camera stays behind; the right stick turns it.
	[Fact]
	public void TheLeftStickWalksAlongTheCameraYawAndTheRightStickTurnsIt()
	{
		Start(90f);
		Assert.Same(Object.FindObjectOfType<PlayerBehaviour>(), manager.playerController);
		manager.controlLayer.ControlStickLeft = new Vector2(0, 1);
		StandIn.Run(1f);
		manager.controlLayer.ControlStickLeft = Vector2.zero;
		// One second of full stick moves x from 1 to 3.5, a walk of 2.5 units per second.
		Assert.Equal(3.5f, Player.transform.position.x, 1);
		Assert.Equal(1f, Player.transform.position.z, 2);
		Assert.Equal(90f, Player.transform.eulerAngles.y, 0);
		Camera camera = Player.cameraBehaviour.primaryCamera;
		Assert.Equal(new Vector3(0, 1.6f, 1), camera.transform.position);
		manager.controlLayer.ControlStickRight = new Vector2(1, 0);
		StandIn.Run(0.1f);
		manager.controlLayer.ControlStickRight = Vector2.zero;
		StandIn.Step();
		// 0.1 s of full right stick turns the yaw from 90 to 120, which is 300 degrees per second.
		Assert.Equal(120f, Player.cameraBehaviour.camAngleX, 1);
		Assert.Equal(120f, camera.transform.eulerAngles.y, 1);
	}

	// R runs at twice the walk, B crouches slower; agility 150 is half as fast again; a lock stops it.
	[Theory]
	[InlineData("R", 100, 5f)]
	[InlineData("B", 100, 1.2f)]
	[InlineData("", 150, 3.75f)]
	[InlineData("lock", 100, 0f)]
	public void SpeedComesFromTheButtonsAndAgility(string button, int agility, float distance)
	{
		Start(0f);
		PlayerRig.actor.statsAgility = agility;
		if (button == "lock") manager.lockPlayerInput = true;
		else if (button != "") PlayerRig.Hold(button);
		manager.controlLayer.ControlStickLeft = new Vector2(0, 1);
		StandIn.Run(1f);
		// Worked from the 2.5 walk: R gives 5, agility 150 gives 2.5 × 1.5 = 3.75, and the lock
		// gives 0.
		Assert.Equal(1f + distance, Player.transform.position.z, 1);
	}

	[Fact]
	public void PitchIsClampedAndALockedCameraShowsItsTarget()
	{
		Start(0f);
		manager.controlLayer.ControlStickRight = new Vector2(0, -1);
		StandIn.Run(1f);
		Assert.Equal(60f, Player.cameraBehaviour.camAngleZ);
		Camera other = Kit.Add<Camera>(null, "OverrideCamera");
		other.transform.position = new Vector3(5, 5, 5);
		other.fieldOfView = 30f;
		// With the camera locked, the player's camera copies the override camera's position and
		// field of view on the next step.
		Player.cameraBehaviour.cloneCameraTarget = other;
		Player.cameraBehaviour.cameraLocked = true;
		StandIn.Step();
		Assert.Equal(new Vector3(5, 5, 5), Player.cameraBehaviour.primaryCamera.transform.position);
		Assert.Equal(30f, Player.cameraBehaviour.primaryCamera.fieldOfView);
	}
}
