using UnityEngine;
using Xunit;

public class J26 : Scene
{
	PlayerBehaviour player;
	EventLadderClimb ladder;

	// A ladder 1.5 m ahead, its prompt within the player's reach: base on the floor, top 3 m up, the
	// stop-off a step beyond the top.
	void Start()
	{
		Game();
		player = WorldRig.Room(Vector3.zero);
		StandIn.Build(() =>
		{
			// 1.5 m ahead at chest height, inside the player's reach.
			SphereCollider trigger = WorldRig.Trigger<SphereCollider>(null, "Ladder", "EventPrompt", new Vector3(0, 1, 1.5f));
			trigger.gameObject.AddComponent<EventInteractivePrompt>().interactionTitle = "Climb";
			trigger.gameObject.AddComponent<AbstractionEventCore>();
			ladder = trigger.gameObject.AddComponent<EventLadderClimb>();
			ladder.eventPrompt = trigger.GetComponent<EventInteractivePrompt>();
			ladder.ladderBase = Point("Base", new Vector3(0, 0, 1.5f), 90f);
			ladder.ladderTop = Point("Top", new Vector3(0, 3, 1.5f), 90f);
			ladder.ladderForward = Point("Forward", new Vector3(0, 3, 2.5f), 90f);
		});
		// Lets the player's check zone find the prompt.
		StandIn.Run(0.2f);
	}

	static GameObject Point(string name, Vector3 position, float yaw)
	{
		GameObject point = Kit.Object(null, name);
		point.transform.position = position;
		point.transform.eulerAngles = new Vector3(0, yaw, 0);
		return point;
	}

	void Climb()
	{
		// Fails here, before the press, if the prompt was never offered.
		Assert.Equal("Climb", AbstractionGameManager.Instance.manager_topUI.textInteraction.text);
		Press("A");
		StandIn.Run(0.3f);
	}

	[Fact]
	public void APromptPutsThePlayerOnTheLadderAndTheStickClimbsToTheTop()
	{
		Start();
		Climb();
		Assert.True(player.isLadderClimbing);
		// The press snaps the player to the ladder base.
		Assert.Equal(new Vector3(0, 0, 1.5f), player.transform.position);
		// The camera turns to the ladder's 90° yaw.
		Assert.Equal(90f, player.cameraBehaviour.camAngleX, 3);
		Assert.True(AbstractionGameManager.Instance.manager_topUI.climbPrompt.activeSelf);
		AbstractionGameManager.Instance.controlLayer.ControlStickLeft = new Vector2(0, 1);
		StandIn.Run(1f);
		// After 1 s at full stick the player is between 1 and 2 m up.
		Assert.InRange(player.transform.position.y, 1f, 2f);
		Assert.False(player.readyToClimb);
		// Bounded so a stuck climb fails the assert below instead of hanging.
		for (int i = 0; i < 200 && player.isLadderClimbing; i++) StandIn.Step();
		Assert.False(player.isLadderClimbing);
		// The climb ends at the stop-off point, a step past the top.
		Assert.Equal(new Vector3(0, 3, 2.5f), player.transform.position);
		Assert.Equal(0, player.playerAnimator.integers["LadderClimb"]);
	}

	[Fact]
	public void StickDownClimbsBackAndAHitKnocksThePlayerOff()
	{
		Start();
		Climb();
		ElrilioControlLayer layer = AbstractionGameManager.Instance.controlLayer;
		layer.ControlStickLeft = new Vector2(0, 1);
		StandIn.Run(1f);
		float height = player.transform.position.y;
		layer.ControlStickLeft = new Vector2(0, -1);
		StandIn.Run(0.4f);
		Assert.True(player.transform.position.y < height);
		// A hit knocks the player off at once, without a step.
		player.controllableActor.ReceiveDamage(10, 0, 0f, 0, Vector3.zero);
		Assert.False(player.isLadderClimbing);
		Assert.Equal(0, player.playerAnimator.integers["LadderClimb"]);
	}
}
