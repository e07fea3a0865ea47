/*
 * One test runs the end of a Frontier Fighters stage. The player walks to a goal prompt, whose
 * finish event plays effects and loads a score scene. The score scene is built by a registered
 * callback, which keeps its component so the test can read its texts and stars. The test checks
 * the stored score and reward. Two presses of A then lead back to the hub, through the loader
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J39 : Scene
{
	AbstractionGameManager manager;
	SilverFalls3DSFrontierFightersScore score;

	void Boot()
	{
		Scenes.RegisterAll();
		StandIn.RegisterScene("frontierFightersScoreCount", () =>
		{
			// The score scene's builder fills the component and gives it a fade manager and four
			// star images; score is set only when the scene is loaded.
			score = Kit.Fill(new GameObject("Score").AddComponent<SilverFalls3DSFrontierFightersScore>());
			score.fadeManager = Scenes.FadeManager();
			score.imageRankingStar = Kit.Many<Image>(score.gameObject, "Star", 4);
		});
		StandIn.Build(() =>
		{
			Scenes.BuildBoot();
			Object.FindObjectOfType<AbstractionInitialize>().gameObject.SetActive(false);
			Scenes.BuildRoom("frontierFightersHub", 0, Vector3.zero, 0f);
			Scenes.FadeManager();
			GameObject go = new GameObject("Goal");
			go.transform.position = new Vector3(0, 1, 3f);
			go.tag = "EventPrompt";
			go.AddComponent<BoxCollider>().isTrigger = true;
			go.AddComponent<EventInteractivePrompt>().interactionTitle = "Finish";
			go.AddComponent<AbstractionEventCore>();
			EventEndFrontierFighters end = Kit.Fill(go.AddComponent<EventEndFrontierFighters>());
			end.eventPrompt = go.GetComponent<EventInteractivePrompt>();
			end.finishSound.clip = new AudioClip();
			end.rotateManager = Kit.Add<Rotatefan>(go, "Fan");
			// The globe starts 2.17 m up; after 1.2 s of the finish, it is expected between 0 and
			// 0.17.
			end.globeObject.transform.localPosition = new Vector3(0, 2.17f, 0);
			foreach (GameObject lamp in new[] { end.lamp1, end.lamp2, end.lamp3 }) lamp.transform.localPosition = new Vector3(0, 1.17f, 0);
		});
		manager = AbstractionGameManager.Instance;
		// Game mode 1 is set before the walk that brings the player onto the goal.
		manager.gameMode = 1;
		StandIn.Run(0.2f);
		manager.controlLayer.ControlStickLeft = new Vector2(0, 1);
		StandIn.Run(0.5f);
		manager.controlLayer.ControlStickLeft = Vector2.zero;
		StandIn.Run(0.1f);
	}


	[Fact]
	public void FinishingTheStageScoresItAndAReturnsToTheHub()
	{
		Boot();
		EventEndFrontierFighters end = Object.FindObjectOfType<EventEndFrontierFighters>();
		manager.EXSelectedDifficulty = 1;
		manager.EXSelectedMissionID = 3;
		// KOs (12 of 10) and medallions (3 of 3) meet their targets, and special KOs (1 of 2) miss
		// theirs; damage taken equals its target of 50.
		manager.EXModeEnemyKOCountTarget = 10; manager.EXModeEnemyKOCountCurrent = 12;
		manager.EXModeKOsBySpecialAttackTarget = 2; manager.EXModeKOsBySpecialAttackCurrent = 1;
		manager.EXModeDamageTakenTarget = 50; manager.EXModeDamageTakenCurrent = 50;
		manager.EXModeMedallionsTarget = 3; manager.EXModeMedallionsCurrent = 3;
		manager.EXModeGainedMoney = 400;
		Press("A");
		Assert.Contains("SpecialAttack", manager.playerController.playerAnimator.triggers);
		Assert.True(manager.playerController.inputLock && manager.playerActor.invincible);
		Assert.True(end.specialEffect1.isPlaying);
		StandIn.Run(1.2f);
		Assert.True(end.finishSound.isPlaying);
		Assert.False(end.rotateManager.enabled);
		Assert.InRange(end.globeObject.transform.localPosition.y, 0f, 0.17f);
		StandIn.Run(4.9f);
		// The score scene is the first one loaded, 6.1 s after the press.
		Assert.Equal("frontierFightersScoreCount", StandIn.LoadedScenes[0]);
		StandIn.Step();
		Assert.Equal("12", score.textValueEnemies.text);
		Assert.Equal("400", score.textGainedMoney.text);
		Assert.Equal(score.failureColor, (Color32)score.textValueSpecialKOs.color);
		// Star 3 (index 2) shows the completed sprite and star 4 has none, and the score stored
		// for mission 3 is 3.
		Assert.Same(score.completedStar, score.imageRankingStar[2].sprite);
		Assert.Null(score.imageRankingStar[3].sprite);
		Assert.Equal(3, manager.EXNormalScore[3]);
		Assert.Equal(new[] { 2, 1 }, manager.EXModeReward);
		Press("A");
		// The first A on the score screen loads nothing more.
		Assert.Single(StandIn.LoadedScenes);
		StandIn.Run(3f);
		Press("A");
		Assert.Equal("frontierFightersHub", manager.nextRoomToLoad);
		StandIn.Run(2.1f);
		// A second A, 3 s later, sets the hub as the next room, and the loader scene follows 2.1 s
		// after that.
		Assert.Equal("loadNextScene", StandIn.LoadedScenes[1]);
	}
}
