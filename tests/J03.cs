/*
 * Drives the title menu in gameplayANDROIDDesert1 with pad presses, a held touch and keyboard
 * keys. It checks what picking a row writes into the game manager: character, costume, game mode,
 * switches, starting items and the next room.
 */
using UnityEngine;
using Xunit;

public class J03 : Scene
{
	static AbstractionGameManager Title()
	{
		AbstractionGameManager manager = Game();
		StandIn.LoadScene("gameplayANDROIDDesert1");
		StandIn.Step();
		return manager;
	}

	[Fact]
	public void DPadAndAPickTheZeroChapterRow()
	{
		AbstractionGameManager manager = Title();
		Press("DPadDown");
		Press("DPadDown");
		StandIn.Run(2.6f);
		// A touch holds the pad for 0.2 s: the cursor moves one row all the same.
		manager.controlLayer.pushButtonDPadDown();
		StandIn.Run(0.2f);
		manager.controlLayer.releaseButtonDPadDown();
		Press("A");
		Assert.Equal(4, manager.currentCharacterID);
		Assert.Equal(2, manager.currentCharacterCostumeID[4]);
		Assert.Equal(0, manager.gameMode);
		Assert.Equal(1, manager.gameOverMode);
		Assert.True(manager.GetSwitchStatusByName("ZCNotDefeated"));
		Assert.Equal(46, manager.storyGameCharacterData[4].itemInInventoryID[0]);
		Assert.Equal(46, manager.storyGameCharacterData[4].itemInInventoryQuantity[0]);
		Assert.Equal(0, manager.storyGameCharacterData[4].itemInInventoryQuantity[1]);
		Assert.Equal("gameplayZeroChapterInteriorHouseArnalt", manager.nextRoomToLoad);
		// A fade has begun by the frame of the pick; the empty loading scene then appears between
		// 1.9 and 2.1 s later.
		Assert.True(Object.FindObjectOfType<AbstractionFadeTransitionManager>().fadeGroup.alpha > 0f);
		StandIn.Run(1.9f);
		Assert.DoesNotContain("loadNextSceneEmpty", StandIn.LoadedScenes);
		StandIn.Run(0.2f);
		Assert.Contains("loadNextSceneEmpty", StandIn.LoadedScenes);
	}

	[Fact]
	public void KeysMoveUpAndDownAndSpacePicks()
	{
		AbstractionGameManager manager = Title();
		StandIn.Run(2.6f);
		foreach (string key in new[] { "down", "down", "down", "up", "space" })
		{
			// Down and Up are sent in separate frames, so each key gives one press edge and one
			// release edge.
			StandIn.KeyDown(key);
			StandIn.Step();
			StandIn.KeyUp(key);
			StandIn.Step();
		}
		Assert.Equal("frontierFightersHub", manager.nextRoomToLoad);
		Assert.Equal(1, manager.gameMode);
		Assert.Equal(2, manager.currentCharacterID);
	}
}
