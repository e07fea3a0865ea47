/*
 * Tests the outfit changer in the hub built by MenuEventRig. It has four outfit rows whose
 * positions sit at x = 0, 100, 200 and 300, and a change-outfit event ahead of the player. Start
 * sets the character, walks to the prompt and opens the menu. L and R move the selector over the
 * rows, A confirms an unlocked outfit and reloads the hub, and B closes the menu.
 */
using UnityEngine;
using Xunit;

public class J47 : Scene
{
	AbstractionGameManager manager;
	AbstractionOutfitChanger menu;

	// The hub with the outfit changer (four outfit rows) and its prompt; the player is the given character.
	void Start(int character)
	{
		manager = MenuEventRig.Boot(() =>
		{
			menu = Kit.Fill(Kit.Add<AbstractionOutfitChanger>(null, "OutfitChanger"), "fadeManager");
			menu.outfitSelection = new GameObject[4];
			menu.outfitSelectionPosition = Kit.Many<RectTransform>(menu.gameObject, "OutfitPosition", 4);
			menu.textOutfitLabel = Kit.Many<UnityEngine.UI.Text>(menu.gameObject, "OutfitLabel", 4);
			menu.textOutfitDescription = Kit.Many<UnityEngine.UI.Text>(menu.gameObject, "OutfitDescription", 4);
			for (int i = 0; i < 4; i++)
			{
				menu.outfitSelection[i] = Kit.Object(menu.gameObject, "Outfit" + i);
				menu.outfitSelectionPosition[i].position = new Vector3(100 * i, 0, 0);
			}
			menu.fadeManager = Scenes.FadeManager();
			MenuEventRig.Event<EventChangeOutfit>(new Vector3(0, 1, 3f), true);
		});
		// The character is set after boot, so the menu opened below lists that character's
		// outfits.
		manager.currentCharacterID = character;
		Walk(0.6f);
		Press("A");
		StandIn.Run(1.1f);
	}

	// Character 2 has unlocked its third outfit, "Disco Fever".
	[Fact]
	public void ConfirmingAnOutfitDressesTheSameCharacterInTheHub()
	{
		// The hub registered here builds at spawn point 1, the spawnPointID the confirm sets. The
		// reloaded hub still has a player controller.
		StandIn.RegisterScene("frontierFightersHub", () => Scenes.BuildRoom("frontierFightersHub", 1, Vector3.zero, 0f));
		Start(2);
		// The unlock is written after the menu opened, yet confirming outfit 2 still succeeds.
		manager.characterOutfit2Unlocked[2] = 1;
		Assert.True(menu.menuIsOpen && manager.playerController.inputLock);
		Assert.Equal("Disco Fever", menu.textOutfitLabel[2].text);
		Assert.False(menu.outfitSelection[3].activeSelf);
		// Two R presses move the selector from row 0 to row 2.
		Press("R"); Press("R");
		Press("A");
		Assert.Equal(2, manager.currentCharacterCostumeID[2]);
		Assert.Equal(2, manager.currentCharacterID);
		Assert.Equal(1, manager.spawnPointID);
		StandIn.Run(4f);
		// The loading scene comes first, then the hub.
		Assert.Equal(new[] { "loadNextScene", "frontierFightersHub" }, StandIn.LoadedScenes);
		Assert.NotNull(manager.playerController);
	}

	[Fact]
	public void LAndRStepOverTheCharactersOutfitsAndBClosesTheMenu()
	{
		Start(0);
		Assert.Equal("Medieval", menu.textOutfitLabel[2].text);
		Assert.False(menu.outfitSelection[3].activeSelf);
		Press("R"); Press("R"); Press("R");
		// Three R presses stop at row 2 (x = 200) because row 3 is hidden, and L goes back to 100.
		Assert.Equal(new Vector3(200, 0, 0), menu.selectorGraphic.position);
		Press("L");
		Assert.Equal(new Vector3(100, 0, 0), menu.selectorGraphic.position);
		// The second outfit is still locked: A says so and changes nothing.
		Press("A");
		Assert.True(menu.menuIsOpen && menu.errorMessage.activeSelf);
		// The costume ID stays 0 because the locked outfit was not applied.
		Assert.Equal(0, manager.currentCharacterCostumeID[0]);
		Press("B");
		Assert.False(menu.menuIsOpen || manager.playerController.inputLock);
		StandIn.Run(0.2f);
		// After the 0.2 second run the menu's canvas object is inactive.
		Assert.False(menu.canvasGroup.gameObject.activeSelf);
		Assert.Empty(StandIn.LoadedScenes);
	}
}
