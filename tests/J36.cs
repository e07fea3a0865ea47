/*
 * Tests for the dialogue events, built on a Ronnie object 3 m ahead in the ranger station. Boot
 * builds the room and the object, then walks the player up to it. The tests play a two-line
 * dialogue, a contact dialogue, a dialogue that hands over an item, a repeat visit and a single
 * line shown on contact. Each test checks the text and timing, the objects turned on or off, and
 * the switch that gets set. AssertFreed then checks that the player is given back control.
 */
using UnityEngine;
using Xunit;

public class J36 : Scene
{
	AbstractionGameManager manager;
	GameObject shown, hidden;

	/// <summary>
	/// Shown starts inactive and hidden active, so turning each one is visible at the finish. The
	/// item menu is added after the first 0.04 s of frames, and the walk ends beside Ronnie.
	/// </summary>
	void Boot(System.Action<GameObject> setUp, bool prompt = true, bool itemMenu = false)
	{
		Scenes.RegisterAll();
		StandIn.Build(() =>
		{
			Scenes.BuildBoot();
			Object.FindObjectOfType<AbstractionInitialize>().gameObject.SetActive(false);
			Scenes.BuildRoom("gameplayRangerStation", 0, Vector3.zero, 0f);
			GameObject go = new GameObject("Ronnie");
			go.transform.position = new Vector3(0, 1, 3f);
			// Without the EventPrompt tag, the event starts when the player walks into it instead
			// of on A.
			go.tag = prompt ? "EventPrompt" : "Untagged";
			go.AddComponent<BoxCollider>().isTrigger = true;
			go.AddComponent<EventInteractivePrompt>().interactionTitle = "Talk";
			go.AddComponent<AbstractionEventCore>();
			shown = Kit.Object(null, "Shown");
			shown.SetActive(false);
			hidden = Kit.Object(null, "Hidden");
			setUp(go);
		});
		manager = AbstractionGameManager.Instance;
		StandIn.Run(0.04f);
		if (itemMenu) StandIn.Build(() => Scenes.ItemMenu());
		StandIn.Run(0.16f);
		Walk(0.5f, 0.1f);
	}

	static EventMultiLineDialogue Dialogue(GameObject go, bool prompt)
	{
		EventMultiLineDialogue talk = go.AddComponent<EventMultiLineDialogue>();
		if (prompt) talk.eventPrompt = go.GetComponent<EventInteractivePrompt>();
		// Two lines of 2 s each, so a full run takes about 4 s; the tests wait 4.2 s or more
		// before checking the end.
		talk.dialogueTexts = new[] { "Hey, you made it.", "Let's find the ranger." };
		talk.displayTime = 2f;
		talk.setStringNameOnSuccess = "intro talk to ronnie";
		return talk;
	}


	void AssertFreed()
	{
		Assert.False(manager.playerController.inputLock);
		Assert.False(manager.playerActor.hasEventActivated);
		Assert.False(manager.displayCinematicBars);
		Assert.Equal(string.Empty, manager.manager_topUI.textBottom.text);
	}

	[Fact]
	public void MultiLineDialoguePlaysItsLinesAnimationsAndActivations()
	{
		EventMultiLineDialogue talk = null;
		Boot(go =>
		{
			talk = Dialogue(go, true);
			talk.actorAnimator = Kit.Add<Animator>(go, "RonnieModel");
			// One animation ID per line: 0 for the first, 7 for the second.
			talk.actorAnimation = new[] { 0, 7 };
			talk.objectsToActivate = new[] { Kit.Object(go, "Map") };
			talk.objectsToActivate[0].SetActive(false);
			talk.activateOnFinish = new[] { shown };
			talk.deactivateOnFinish = new[] { hidden };
		});
		Assert.Equal("Talk", manager.manager_topUI.textInteraction.text);
		Press("A");
		StandIn.Run(0.3f);
		Assert.Equal("Hey, you made it.", manager.manager_topUI.textBottom.text);
		Assert.True(manager.playerController.inputLock && manager.displayCinematicBars);
		// The Map object is turned on while the dialogue is still running.
		Assert.True(talk.objectsToActivate[0].activeSelf);
		StandIn.Run(2f);
		Assert.Equal("Let's find the ranger.", manager.manager_topUI.textBottom.text);
		Assert.Equal(7, talk.actorAnimator.integers["CinematicID"]);
		Assert.False(shown.activeSelf);
		StandIn.Run(2f);
		// At about 4.3 s, both lines have ended: shown is on, hidden is off and the switch is set.
		Assert.True(shown.activeSelf);
		Assert.False(hidden.activeSelf);
		Assert.True(manager.GetSwitchStatusByName("intro talk to ronnie"));
		AssertFreed();
	}

	[Fact]
	public void MultiLineDialogueWithoutPromptStartsOnContact()
	{
		Boot(go => { Dialogue(go, false); go.GetComponent<AbstractionEventCore>().onlyTriggerDialogueOnce = true; }, false);
		// The second walk in this test, after Boot's own, is the one that reaches the untagged
		// trigger and starts the dialogue.
		Walk(0.5f, 0.1f);
		Assert.Equal("Hey, you made it.", manager.manager_topUI.textBottom.text);
		StandIn.Run(4.2f);
		Assert.True(manager.GetSwitchStatusByName("intro talk to ronnie"));
		AssertFreed();
	}

	[Fact]
	public void MultiLineDialogueHandsOverItsItemAndGoes()
	{
		GameObject ronnie = null;
		Boot(go =>
		{
			ronnie = go;
			AbstractionEventCore core = go.GetComponent<AbstractionEventCore>();
			core.itemPickup = Object.FindObjectOfType<AbstractionCore>().databaseItems[3];
			core.itemQuantity = 1;
			core.itemSwitchID = 7;
			// With the item pickup required, the dialogue ends by giving item 3 and marking
			// condition slot 7, and the Ronnie object is then destroyed.
			Dialogue(go, true).objectActivateRequiresItemPickup = true;
		}, true, true);
		Press("A");
		StandIn.Run(4.2f);
		Assert.Equal(3, manager.playerActor.itemInInventoryID[0]);
		Assert.Equal(1, manager.gameItemPickupCondition[7]);
		Assert.True(ronnie == null);
		Assert.True(manager.GetSwitchStatusByName("intro talk to ronnie"));
		AssertFreed();
	}

	[Fact]
	public void MultiLinesUsedOnceGiveTheSingleLineNextTime()
	{
		Boot(go =>
		{
			EventMultiLineDialogue talk = Dialogue(go, true);
			talk.onlyUseMultiLinesOnce = true;
			talk.singleDialogueText = "Go on ahead.";
		});
		Press("A");
		// 8 s covers the first full run. The next press shows only singleDialogueText, and another
		// 4.2 s lets it finish.
		StandIn.Run(8f);
		Press("A");
		StandIn.Run(0.3f);
		Assert.Equal("Go on ahead.", manager.manager_topUI.textBottom.text);
		StandIn.Run(4.2f);
		AssertFreed();
	}

	[Fact]
	public void SingleLineOnContactShowsItsLineSetsItsSwitchAndActivates()
	{
		AudioClip music = new AudioClip();
		Boot(go =>
		{
			// The prompt fires on contact, so the line is already up when Boot returns, with no
			// press.
			go.GetComponent<EventInteractivePrompt>().activateOnContact = true;
			EventSingleLineOnContact line = go.AddComponent<EventSingleLineOnContact>();
			line.eventPrompt = go.GetComponent<EventInteractivePrompt>();
			line.dialogueText = "The radio crackles.";
			line.displayTime = 1f;
			line.displayCinematicBars = true;
			line.newMusic = music;
			line.activateOnFinish = new[] { shown };
			line.deactivateOnFinish = new[] { hidden };
			line.setStringNameOnSuccess = "looked for rangers";
		});
		Assert.Equal("The radio crackles.", manager.manager_topUI.textBottom.text);
		Assert.True(manager.displayCinematicBars);
		// The line swaps the music player's clip for its own.
		Assert.Same(music, manager.musicPlayer.clip);
		StandIn.Run(1.1f);
		// After 1.1 s, past the 1 s display time, the finish objects flip and the switch is set.
		Assert.True(shown.activeSelf && !hidden.activeSelf);
		Assert.True(manager.GetSwitchStatusByName("looked for rangers"));
		AssertFreed();
	}
}
