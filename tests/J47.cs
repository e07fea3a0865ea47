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
		manager.currentCharacterID = character;
		Walk(0.6f);
		Press("A");
		StandIn.Run(1.1f);
	}

	[Fact]
	public void ConfirmingAnOutfitDressesTheSameCharacterInTheHub()
	{
		StandIn.RegisterScene("frontierFightersHub", () => Scenes.BuildRoom("frontierFightersHub", 1, Vector3.zero, 0f));
		Start(4);
		manager.currentCharacterCostumeID[4] = 2;
		Assert.True(menu.menuIsOpen && manager.playerController.inputLock);
		Assert.Equal("Casual Clothes", menu.textOutfitDescription[0].text);
		Assert.False(menu.outfitSelection[1].activeSelf);
		Press("A");
		Assert.Equal(0, manager.currentCharacterCostumeID[4]);
		Assert.Equal(4, manager.currentCharacterID);
		Assert.Equal(1, manager.spawnPointID);
		StandIn.Run(4f);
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
		Assert.Equal(new Vector3(200, 0, 0), menu.selectorGraphic.position);
		Press("L");
		Assert.Equal(new Vector3(100, 0, 0), menu.selectorGraphic.position);
		Press("B");
		Assert.False(menu.menuIsOpen || manager.playerController.inputLock);
		StandIn.Run(0.2f);
		Assert.False(menu.canvasGroup.gameObject.activeSelf);
		Assert.Empty(StandIn.LoadedScenes);
	}
}
