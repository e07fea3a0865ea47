/*
 * One test for the event that restarts the zero chapter. It marks every chapter switch, an extra
 * switch and pickup conditions 0 to 14. It then triggers a prompt that carries a single-line
 * dialogue and the reset component. While the event runs, the chapter's switches and pickups 1 to
 * 13 are cleared. Progress set again after the event has ended stays.
 */
using UnityEngine;
using Xunit;

public class J38 : Scene
{
	/// <summary>
	/// The eight switch names that the reset is expected to clear.
	/// </summary>
	static readonly string[] zeroChapter = { "startZeroChapterDialogue", "ZCpickedUpHogansDrink", "ZChouseBlackedOut", "ZCgeneratorStarted",
		"ZCfirstSighting", "ZCsecondSighting", "ZCgaveMysteriousCube", "ZCtalkedAboutBud" };

	[Fact]
	public void ResetEventClearsTheZeroChapterWhileItRuns()
	{
		AbstractionEventCore core = null;
		Scenes.RegisterAll();
		StandIn.Build(() =>
		{
			Scenes.BuildBoot();
			Object.FindObjectOfType<AbstractionInitialize>().gameObject.SetActive(false);
			Scenes.BuildRoom("gameplayZeroChapterInteriorHouseArnalt", 0, Vector3.zero, 0f);
			GameObject go = new GameObject("ResetChapter");
			go.transform.position = new Vector3(0, 1, 3);
			go.tag = "EventPrompt";
			go.AddComponent<BoxCollider>().isTrigger = true;
			EventInteractivePrompt prompt = go.AddComponent<EventInteractivePrompt>();
			prompt.interactionTitle = "Start over";
			core = go.AddComponent<AbstractionEventCore>();
			EventSingleLineOnContact line = go.AddComponent<EventSingleLineOnContact>();
			line.eventPrompt = prompt;
			line.dialogueText = "Starting over.";
			// The reset component is handed the same event core as the dialogue, so it can see
			// when that event is running.
			go.AddComponent<EventResetZeroChapter>().eventCore = core;
		});
		AbstractionGameManager manager = AbstractionGameManager.Instance;
		foreach (string name in zeroChapter) manager.SetSwitchStatusByName(name, true);
		manager.SetSwitchStatusByName("ZCNotDefeated", true);
		// Slots 0 through 14 are all set to 1, so the test can tell cleared slots (1 to 13) from
		// untouched ones.
		for (int i = 0; i <= 14; i++) manager.gameItemPickupCondition[i] = 1;
		StandIn.Run(0.1f);
		manager.controlLayer.ControlStickLeft = new Vector2(0, 1); StandIn.Run(0.6f); manager.controlLayer.ControlStickLeft = Vector2.zero;
		Assert.True(manager.GetSwitchStatusByName("ZCtalkedAboutBud"));
		Assert.Equal("Start over", manager.manager_topUI.textInteraction.text);

		manager.controlLayer.pushButtonA(); StandIn.Step(); manager.controlLayer.releaseButtonA(); StandIn.Step();
		// The reset has already happened one frame after the press, while the event is active.
		Assert.True(core.eventIsActivated);
		Assert.Equal("Starting over.", manager.manager_topUI.textBottom.text);
		foreach (string name in zeroChapter) Assert.False(manager.GetSwitchStatusByName(name), name);
		for (int i = 1; i <= 13; i++) Assert.Equal(0, manager.gameItemPickupCondition[i]);
		// Only the chapter's own switches and pickups 1-13 are cleared.
		Assert.Equal(new[] { 1, 1 }, new[] { manager.gameItemPickupCondition[0], manager.gameItemPickupCondition[14] });
		Assert.True(manager.GetSwitchStatusByName("ZCNotDefeated"));

		// Progress made once the event is over stays.
		StandIn.Run(5.5f);
		// After 5.5 s, the event has ended.
		Assert.False(core.eventIsActivated);
		manager.SetSwitchStatusByName("ZCfirstSighting", true);
		manager.gameItemPickupCondition[3] = 1;
		// Setting a switch and slot 3 again, then running a Step, does not clear them; the reset
		// does not act outside the event.
		StandIn.Step();
		Assert.True(manager.GetSwitchStatusByName("ZCfirstSighting"));
		Assert.Equal(1, manager.gameItemPickupCondition[3]);
	}
}
