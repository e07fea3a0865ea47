/*
 * Checks how the player finds and triggers an EventInteractivePrompt. Start spawns the player at z
 * = -5 and, one step later, builds the sign with a trigger box, a prompt, an event core and a
 * single-line event. The tests walk or place the player into the box, then read the actor's focus
 * and activation flags and the top HUD's interaction and bottom text.
 */
using UnityEngine;
using Xunit;

public class J15 : Scene
{
	AbstractionGameManager manager;
	EventInteractivePrompt prompt;

	// A sign with its prompt half a metre in front of the spawned player.
	void Start(bool onContact = false, float delay = 0f)
	{
		manager = Game();
		PlayerRig.Save(0);
		PlayerRig.Spawn(new Vector3(0, 0, -5));
		StandIn.Build(() =>
		{
			GameObject sign = new GameObject("Sign");
			sign.tag = "EventPrompt";
			sign.transform.position = new Vector3(0, 1, -3.5f);
			sign.AddComponent<BoxCollider>().isTrigger = true;
			prompt = sign.AddComponent<EventInteractivePrompt>();
			prompt.interactionTitle = "Read";
			prompt.activateOnContact = onContact;
			prompt.timeDelayInteraction = delay;
			sign.AddComponent<AbstractionEventCore>();
			EventSingleLineOnContact line = sign.AddComponent<EventSingleLineOnContact>();
			line.eventPrompt = prompt;
			line.dialogueText = "Ranger station, 2 miles.";
			line.displayTime = 1f;
		});
		StandIn.Step();
	}

	[Fact]
	public void TheCheckZoneShowsThePromptAndAActivatesIt()
	{
		Start();
		Assert.Equal(0f, prompt.timeDelayInteraction);
		manager.controlLayer.ControlStickLeft = new Vector2(0, 1);
		// 0.3 s of walking forward carries the player into the sign's trigger box.
		StandIn.Run(0.3f);
		manager.controlLayer.ControlStickLeft = Vector2.zero;
		Assert.Same(prompt, PlayerRig.actor.currentPromptInFocus);
		Assert.Equal("Read", manager.manager_topUI.textInteraction.text);
		Assert.True(manager.manager_topUI.imageButtonInteract.enabled);
		PlayerRig.Press("A");
		Assert.True(PlayerRig.actor.hasEventActivated);
		Assert.Equal("Ranger station, 2 miles.", manager.manager_topUI.textBottom.text);
		Assert.False(manager.manager_topUI.imageButtonInteract.enabled);
		// Activation restarts the prompt's delay at about 3 s, and after 3 more seconds it has
		// counted back to 0 and the actor's event flag is off.
		Assert.InRange(prompt.timeDelayInteraction, 2.8f, 3f);
		StandIn.Run(3f);
		Assert.Equal(0f, prompt.timeDelayInteraction);
		Assert.False(PlayerRig.actor.hasEventActivated);
	}

	// A contact prompt fires without A; a prompt still counting down is taken once it reaches 0.
	[Theory]
	[InlineData(true, 0f, 0.6f)]
	[InlineData(false, 1f, 0.6f)]
	[InlineData(false, 1f, 1.6f)]
	public void ContactAndDelayRules(bool onContact, float delay, float seconds)
	{
		Start(onContact, delay);
		// Placed at z = -4.5, one unit from the sign, the player starts inside its box.
		StandIn.Build(() => PlayerRig.player.transform.position = new Vector3(0, 0, -4.5f));
		StandIn.Run(seconds);
		Assert.Equal(onContact, PlayerRig.actor.hasEventActivated);
		// Focus waits for the delay to run out: with a 1 s delay it holds after 1.6 s but not
		// after 0.6 s, and a contact prompt activates instead of taking focus.
		Assert.Equal(!onContact && seconds > 1f, PlayerRig.actor.currentPromptInFocus == prompt);
	}

	[Fact]
	public void WalkingAwayClosesThePrompt()
	{
		Start();
		PlayerRig.player.transform.position = new Vector3(0, 0, -4.5f);
		StandIn.Step();
		Assert.Same(prompt, PlayerRig.actor.currentPromptInFocus);
		manager.controlLayer.ControlStickLeft = new Vector2(0, -1);
		StandIn.Run(1f);
		Assert.Null(PlayerRig.actor.currentPromptInFocus);
		Assert.Equal("", manager.manager_topUI.textInteraction.text);
	}
}
