/*
 * Tests the EX-mode mission board. The board has four difficulty rows of twenty generated missions
 * each and twenty cards, with a change-mission event ahead of the player and a mission launcher
 * further on. Picking a card copies its mission room to the launcher and its targets into the game
 * manager. The launcher then loads that room after the loading scene.
 */
using UnityEngine;
using Xunit;

public class J48 : Scene
{
	AbstractionGameManager manager;
	AbstractionEXModeMissionSelection menu;
	GameObject changer, launcher;

	/// <summary>
	/// Each entry derives from the difficulty and the base value. For Normal with base 20, entry 1
	/// gets room exNormal1 and enemy target 21. The other four targets are base + 1 to base + 4 for
	/// every entry.
	/// </summary>
	static AbstractionEXMissionData[] Missions(string difficulty, int targets)
	{
		AbstractionEXMissionData[] data = new AbstractionEXMissionData[20];
		for (int i = 0; i < 20; i++)
		{
			data[i] = ScriptableObject.CreateInstance<AbstractionEXMissionData>();
			data[i].missionName = difficulty + " " + i;
			data[i].missionRoomName = "ex" + difficulty + i;
			data[i].missionTargetEnemyCount = targets + i;
			data[i].missionTargetMedallionsCount = targets + 1;
			data[i].missionTargetSpecialAttackKOs = targets + 2;
			data[i].missionTargetDamage = targets + 3;
			data[i].maximumEnemyCount = targets + 4;
		}
		return data;
	}

	// The hub with the mission board (20 cards, the four difficulties' data), its prompt ahead of the
	// player and the mission launcher's prompt further on.
	void Start(bool contact = false)
	{
		manager = MenuEventRig.Boot(() =>
		{
			menu = Kit.Fill(Kit.Add<AbstractionEXModeMissionSelection>(null, "MissionSelection"));
			menu.missionDataEasy = Missions("Easy", 10);
			menu.missionDataNormal = Missions("Normal", 20);
			menu.missionDataHard = Missions("Hard", 30);
			menu.missionDataSpecial = Missions("Special", 40);
			menu.missionCard = Kit.Many<AbstractionEXMissionSelectionCard>(menu.gameObject, "Ticket", 20);
			foreach (AbstractionEXMissionSelectionCard card in menu.missionCard) Kit.Fill(card);
			// When contact is set, the change-mission event gets no prompt, so touching it opens
			// the board.
			changer = MenuEventRig.Event<EventChangeMission>(new Vector3(0, 1, 3f), !contact).gameObject;
			launcher = MenuEventRig.Event<EventStartEXModeMission>(new Vector3(0, 1, 9f), true).gameObject;
			launcher.GetComponent<EventStartEXModeMission>().missionSelector = menu;
		});
		// EX mode is set after boot and before the player walks to the board.
		manager.gameMode = 1;
		Walk(0.6f);
	}

	[Fact]
	public void PickedMissionStartsFromTheLauncher()
	{
		Start();
		Press("A");
		StandIn.Run(1.1f);
		Assert.True(menu.menuIsOpen && manager.playerController.inputLock);
		// R moves to the second row, titled HUNTER, whose cards show the Normal missions.
		Press("R");
		Assert.Equal("HUNTER", menu.textDifficulty.text);
		Assert.Equal("Normal 0", menu.missionCard[0].textMissionName.text);
		Press("DPadRight");
		Assert.Equal("Normal 1", menu.missionCard[1].textMissionName.text);
		// Card 1's first criteria value is its enemy target, 20 + 1.
		Assert.Equal("21", menu.missionCard[1].textCriteriaValue1.text);
		Press("A");
		Assert.False(menu.menuIsOpen || manager.playerController.inputLock);
		Assert.Equal("exNormal1", launcher.GetComponent<EventStartEXModeMission>().missionRoom);
		// The further 2.6 second walk brings the player to the launcher's prompt at z = 9.
		Walk(2.6f);
		Press("A");
		Assert.Equal("exNormal1", manager.nextRoomToLoad);
		Assert.Equal(21, manager.EXModeEnemyKOCountTarget);
		StandIn.Run(3f);
		Assert.Equal(new[] { "loadNextScene", "exNormal1" }, StandIn.LoadedScenes);
	}

	[Fact]
	public void EachDifficultysMissionDataReachesTheGameManager()
	{
		Start();
		int[] targets = { 10, 20, 30, 40 };
		string[] names = { "Easy", "Normal", "Hard", "Special" };
		for (int row = 0; row < 4; row++)
		{
			// Setting the row and selection directly and calling ApplyMissionDataToGameData
			// bypasses the cursor. Entry 19 of each row gives base + 19 enemies and base + 1 to
			// base + 4 for the other targets.
			menu.selectedRow = row;
			menu.currentSelection = 19;
			menu.ApplyMissionDataToGameData();
			Assert.Equal("ex" + names[row] + "19", launcher.GetComponent<EventStartEXModeMission>().missionRoom);
			Assert.Equal(new[] { row, 19, targets[row] + 19, targets[row] + 1, targets[row] + 2, targets[row] + 3, targets[row] + 4 },
				new[] { manager.EXSelectedDifficulty, manager.EXSelectedMissionID, manager.EXModeEnemyKOCountTarget, manager.EXModeMedallionsTarget,
					manager.EXModeKOsBySpecialAttackTarget, manager.EXModeDamageTakenTarget, manager.EXModeMaximumEnemyCount });
		}
	}

	// A board without a prompt opens on contact; as a one-time event it does not reopen while the player stands in it.
	[Fact]
	public void WithoutAPromptWalkingIntoTheBoardOpensIt()
	{
		Start(true);
		// The once-only flag is set after boot but before the player touches the board.
		changer.GetComponent<AbstractionEventCore>().onlyTriggerDialogueOnce = true;
		Walk(0.3f);
		Assert.True(menu.menuIsOpen && manager.playerController.inputLock);
		StandIn.Run(1f);
		// A second later neither the event core nor the player holds the event as active, yet the
		// menu stays open until B.
		Assert.False(changer.GetComponent<AbstractionEventCore>().eventIsActivated || manager.playerActor.hasEventActivated);
		Press("B");
		StandIn.Run(1f);
		Assert.False(menu.menuIsOpen || manager.playerController.inputLock);
	}
}
