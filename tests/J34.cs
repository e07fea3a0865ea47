/*
 * Tests for the station's story events, each built by one helper as a trigger object with a
 * prompt, an event core and the event component. The helper's flag decides whether the object
 * needs A or fires on contact. The tests drive the player with Walk and Press, then check the
 * switches each event sets, the input lock, the dialogue text and the camera turn. They also check
 * the scenes that get loaded. One test uses the item menu: a box that opens only with a carried
 * key, and a letter read after it.
 */
using UnityEngine;
using Xunit;

public class J34 : Scene
{
	AbstractionGameManager manager;
	AbstractionControllableActor actor { get { return manager.playerActor; } }

	// Boot objects and a room whose player spawns at the origin facing +z.
	void Boot(System.Action room, params int[] carried)
	{
		manager = Room(room, carried);
		StandIn.Run(0.1f);
	}

	/// <summary>
	/// The prompt flag only sets the EventPrompt tag; every object still gets a prompt titled with
	/// its name, an event core and the event component T.
	/// </summary>
	static GameObject EventObject<T>(string title, float z, bool prompt) where T : Component
	{
		GameObject go = new GameObject(title);
		go.transform.position = new Vector3(0, 1, z);
		if (prompt) go.tag = "EventPrompt";
		go.AddComponent<BoxCollider>().isTrigger = true;
		go.AddComponent<EventInteractivePrompt>().interactionTitle = title;
		go.AddComponent<AbstractionEventCore>();
		go.AddComponent<T>();
		return go;
	}



	[Fact]
	public void GearBagPromptEquipsTheBagAndLoadsTheTrailhead()
	{
		Boot(() => EventObject<Event012GetGearBag>("Bag", 1.5f, true));
		// The switch is set after the room is built, before the player reaches the bag.
		manager.SetSwitchStatusByName("ronnie checks grandpa box 1", true);
		StandIn.Run(1.5f);
		Assert.Equal("Bag", manager.manager_topUI.textInteraction.text);
		Press("A");
		StandIn.Run(1.1f);
		Assert.True(manager.GetSwitchStatusByName("get gear"));
		Assert.Equal("This looks like your bag. It's full of your equipment.", manager.manager_topUI.textBottom.text);
		Assert.True(manager.lockPlayerInput && actor.hasEventActivated);
		// After 11 s more, the bag is equipped and the loader and the trailhead scenes are loaded
		// in that order.
		StandIn.Run(11f);
		Assert.Equal(1, manager.bagEquipped);
		Assert.Equal(new[] { "sceneLoader", "gameplayTrailheadStart" }, StandIn.LoadedScenes);
	}

	[Fact]
	public void KevinsIntroStartsAtTheCheckZoneTurnsTheCameraAndFreesThePlayer()
	{
		GameObject kevin = null;
		Boot(() =>
		{
			kevin = EventObject<Event003KevinStartAtStation>("Kevin", 4f, false);
			// The model at (5, 1, 3) is the viewing target the camera is expected to turn toward
			// while Kevin's scene plays.
			kevin.GetComponent<AbstractionEventCore>().targetViewingObject = Kit.Object(null, "KevinModel");
			kevin.GetComponent<AbstractionEventCore>().targetViewingObject.transform.position = new Vector3(5, 1, 3);
			EventObject<Event004RegisterAtStation>("Form", 5.5f, true);
		});
		Walk(1f);
		// Kevin's object has no EventPrompt tag, so walking into it at z 4 is enough to start the
		// event.
		Assert.True(kevin.GetComponent<AbstractionEventCore>().eventIsActivated);
		Assert.True(manager.GetSwitchStatusByName("intro talk to kevin") && manager.lockPlayerInput);
		StandIn.Run(1.5f);
		// 1.5 s into the scene, the camera yaw has swung to between 70° and 90°.
		Assert.InRange(manager.playerController.cameraBehaviour.camAngleX, 70f, 90f);
		Assert.Equal("What did the client ask for? Wow. Seriously. Well I can't this", manager.manager_topUI.textBottom.text);
		StandIn.Run(15f);
		// 15 s later it is back near straight ahead (between -1° and 5°), and the input lock and
		// event flag are cleared.
		Assert.InRange(manager.playerController.cameraBehaviour.camAngleX, -1f, 5f);
		Assert.False(manager.lockPlayerInput || actor.hasEventActivated);
		// Free again, the player walks on to the registration form and is offered its prompt.
		Walk(0.8f);
		Assert.Equal("Form", manager.manager_topUI.textInteraction.text);
	}

	[Fact]
	public void ContactScenesWaitForTheirSwitches()
	{
		GameObject kevin = null, ronnie = null;
		// Both objects stand at z 4 without the EventPrompt tag, so the walk carries the player
		// into them.
		Boot(() => { kevin = EventObject<Event006KevinFinishRegistration>("Kevin", 4f, false); ronnie = EventObject<Event002RonnieStartAtStation>("Ronnie", 4f, false); });
		manager.SetSwitchStatusByName("intro talk to ronnie", true);
		Walk(1.5f);
		Assert.False(kevin.GetComponent<AbstractionEventCore>().eventIsActivated || ronnie.GetComponent<AbstractionEventCore>().eventIsActivated);
		// Only "intro talk to ronnie" is set, and neither scene starts, so neither does the switch
		// Kevin's scene sets.
		Assert.False(manager.GetSwitchStatusByName("kevin thanks registration"));
	}

	[Fact]
	public void BoxOpensWithItem2AndTheLetterReadsWithItem3()
	{
		GameObject box = null, letter = null;
		Boot(() =>
		{
			box = EventObject<Event008OpenGrandpaBox1>("Box", 3f, true);
			box.GetComponent<Event008OpenGrandpaBox1>().eventPrompt = box.GetComponent<EventInteractivePrompt>();
			letter = EventObject<Event009RonnieAfterOpenBox>("Ronnie", 20f, false);
			Scenes.ItemMenu();
		}, 2, 3);
		Walk(0.6f);
		Assert.Equal("Box", manager.manager_topUI.textInteraction.text);
		Press("A");
		// Pressing A alone neither starts the box's event nor marks its prompt as used; the box
		// waits for the item.
		Assert.False(box.GetComponent<AbstractionEventCore>().eventIsActivated || box.GetComponent<EventInteractivePrompt>().promptActivated);
		// The item menu's Use on the key (slot 0) at the box.
		StandIn.Run(1f);
		UseFromMenu("X", "A", "A");
		StandIn.Run(1.1f);
		Assert.Equal("This is one of grandpa's toolboxes. The rusted key fits the lock.", manager.manager_topUI.textBottom.text);
		Assert.True(manager.GetSwitchStatusByName("open grandpas box 1"));
		// After opening, the box is moved to layer 2.
		Assert.Equal(2, box.layer);
		StandIn.Run(6f);
		// Ronnie's object sits at z 20, and the letter scene has not started after 6 s.
		Assert.False(letter.GetComponent<AbstractionEventCore>().eventIsActivated);
		UseFromMenu("B", "DPadLeft", "A", "A");
		// The line appears right after the second menu sequence.
		Assert.Equal("Hey, it's another letter from Grandpa. How cool is that?", manager.manager_topUI.textBottom.text);
		Assert.True(manager.GetSwitchStatusByName("ronnie checks grandpa box 1"));
	}

	// Buttons on the item menu at a player's pace: X opens it, the D-pad picks a slot, A and A use the item.
	static void UseFromMenu(params string[] buttons)
	{
		// Each button is followed by 0.3 s, so the menu has time to react before the next one.
		foreach (string button in buttons)
		{
			Press(button);
			StandIn.Run(0.3f);
		}
	}
}
