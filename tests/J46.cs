/*
 * MenuEventRig boots the game, builds the hub room at spawn point 0, and lets the caller add
 * objects. It also makes event objects that combine a trigger, a prompt and an event core. J46
 * uses the rig to test character selection. The menu gets eight cards and eight actor prefabs
 * whose max health rises by ten per character, and a change-character event sits ahead of the
 * player. Tests check card text, locking, the team window, backing out, and that picking a
 * character reloads the hub.
 */
using UnityEngine;
using Xunit;

// A hub room as its scene holds it: the player spawned at the origin, the menu objects the builder
// makes, and an event object with its prompt ahead of the player. Shared by J46-J48.
public static class MenuEventRig
{
	public static AbstractionGameManager Boot(System.Action room)
	{
		Scenes.RegisterAll();
		StandIn.Build(() =>
		{
			Scenes.BuildBoot();
			// The initializer's object is deactivated inside the build, so its Start and Update do
			// not run; the rig builds the room itself.
			Object.FindObjectOfType<AbstractionInitialize>().gameObject.SetActive(false);
			Scenes.BuildRoom("frontierFightersHub", 0, Vector3.zero, 0f);
			room();
		});
		// Two steps give the room's components their first frames before the manager is returned.
		StandIn.Step();
		StandIn.Step();
		return AbstractionGameManager.Instance;
	}

	// An event object at the given point: a trigger, its prompt (tagged so the player finds it) and its core.
	public static T Event<T>(Vector3 position, bool prompt) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.position = position;
		// Without a prompt the object stays untagged, so the player does not take it as a prompt
		// to focus.
		go.tag = prompt ? "EventPrompt" : "Untagged";
		go.AddComponent<BoxCollider>().isTrigger = true;
		EventInteractivePrompt eventPrompt = go.AddComponent<EventInteractivePrompt>();
		eventPrompt.interactionTitle = "Use";
		go.AddComponent<AbstractionEventCore>();
		T evt = go.AddComponent<T>();
		// eventPrompt is set by reflection because T is only known to be a Component. Any event
		// type built with a prompt needs a public field of that name.
		if (prompt) evt.GetType().GetField("eventPrompt").SetValue(evt, eventPrompt);
		return evt;
	}
}

public class J46 : Scene
{
	AbstractionGameManager manager;
	AbstractionCharacterSelection menu;

	void Start()
	{
		manager = MenuEventRig.Boot(() =>
		{
			// Kit.Fill is given "fadeManager" here, and the next statements assign that field and
			// the card arrays explicitly.
			menu = Kit.Fill(Kit.Add<AbstractionCharacterSelection>(null, "CharacterSelection"), "fadeManager");
			menu.characterCardManagers = Kit.Many<AbstractionCharacterSelectionCard>(menu.gameObject, "Card", 8);
			menu.characterCards = new GameObject[8];
			menu.actorData = new AbstractionControllableActor[8];
			for (int i = 0; i < 8; i++)
			{
				Kit.Fill(menu.characterCardManagers[i]).targetCharacterID = i;
				menu.characterCards[i] = menu.characterCardManagers[i].gameObject;
				menu.actorData[i] = StandIn.Prefab("Actor" + i).AddComponent<AbstractionControllableActor>();
				// Max health grows as 100 + 10 × i, so character 2 has 120, which its card shows
				// later.
				menu.actorData[i].maxHealth = 100 + 10 * i;
			}
			menu.fadeManager = Scenes.FadeManager();
			MenuEventRig.Event<EventChangeCharacter>(new Vector3(0, 1, 3f), true);
		});
		// After a 0.6 second walk, the top UI shows the prompt's title "Use".
		Walk(0.6f);
	}

	[Fact]
	public void PickingACharacterLoadsTheHubWithIt()
	{
		Start();
		Assert.Equal("Use", manager.manager_topUI.textInteraction.text);
		Press("A");
		StandIn.Run(1f);
		Assert.True(menu.menuIsOpen);
		Assert.True(manager.playerController.inputLock);
		Press("DPadRight");
		Press("DPadRight");
		Assert.Equal(2, menu.currentSelection);
		Assert.Equal("120", menu.characterCardManagers[2].textValueHP.text);
		Assert.Equal("100", menu.characterCardManagers[2].textBonusMelee.text);
		Assert.Equal("12", menu.characterCardManagers[2].textBonusInventory.text);
		// With the default unlocks, card 3 shows its name and card 4 does not.
		Assert.True(menu.characterCardManagers[3].textName.enabled);
		Assert.False(menu.characterCardManagers[4].textName.enabled);
		Press("Y");
		Assert.True(menu.teamWindowOpen);
		Press("A");
		Press("A");
		Assert.False(menu.teamWindowOpen);
		// The item goes into the story save after the menu opened but before the confirm. The
		// reloaded hub's actor has it in slot 0.
		manager.storyGameCharacterData[2].itemInInventoryID[0] = 6;
		Press("A");
		Assert.Equal(2, manager.currentCharacterID);
		Assert.Equal("frontierFightersHub", manager.nextRoomToLoad);
		// Four seconds cover the loading scene and the hub, and the hub must be the last scene
		// loaded.
		StandIn.Run(4f);
		Assert.Contains("loadNextScene", StandIn.LoadedScenes);
		Assert.Equal("frontierFightersHub", StandIn.LoadedScenes[StandIn.LoadedScenes.Count - 1]);
		Assert.Equal(6, manager.playerController.controllableActor.itemInInventoryID[0]);
	}

	[Fact]
	public void CursorStopsAtTheEndsLockedCardsShowTheirLabelAndBBacksOut()
	{
		Start();
		// Locking character 7 makes its card show the locked label in place of its name and
		// portrait.
		manager.characterUnlocked[7] = 0;
		Press("A");
		StandIn.Run(1f);
		Press("DPadLeft");
		Assert.Equal(0, menu.currentSelection);
		// Eight presses from card 0 stop at card 7, so the cursor does not wrap.
		for (int i = 0; i < 8; i++) Press("DPadRight");
		Assert.Equal(7, menu.currentSelection);
		Assert.True(menu.characterCardManagers[7].textLocked.enabled);
		Assert.False(menu.characterCardManagers[7].textName.enabled || menu.characterCardManagers[7].imagePortrait.enabled);
		Assert.True(menu.characterCardManagers[6].textName.enabled);
		Press("Y");
		Press("B");
		Assert.True(menu.menuIsOpen);
		Assert.False(menu.teamWindowOpen);
		Press("B");
		Assert.False(menu.menuIsOpen || manager.playerController.inputLock);
		Assert.Equal(0, manager.currentCharacterID);
		// Backing out loads no scene and leaves the current character at 0.
		Assert.Empty(StandIn.LoadedScenes);
	}

	[Fact]
	public void APickWithoutAnActorStillStoresItAndLoadsTheHub()
	{
		Start();
		// Opening with a null actor still allows a pick: character 1 is stored and the hub loads.
		menu.OpenMenu(null);
		StandIn.Run(1f);
		Press("DPadRight");
		Press("A");
		Assert.Equal(1, manager.currentCharacterID);
		StandIn.Run(4f);
		Assert.Equal("frontierFightersHub", StandIn.LoadedScenes[StandIn.LoadedScenes.Count - 1]);
	}
}
