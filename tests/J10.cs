/*
 * Drives the top HUD only through flags and then polls it after timed runs. The first test sets
 * the bottom text, the manager's cinematic-bar flag and then the blackout flag, and checks the
 * message group, bars, fade and blackout image. It then checks the grapple HUD toggle and the
 * climb prompt, which comes from a player controller. The second test builds the older
 * managerTopUI and checks that it reacts to the same manager flag and to its own blackout flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J10 : Scene
{
	[Fact]
	public void TopHudShowsMessageBarsBlackoutAndPrompts()
	{
		AbstractionGameManager manager = Game();
		AbstractionMainUITop hud = manager.manager_topUI;
		hud.textBottom.text = "Where is everybody?";
		manager.displayCinematicBars = true;
		StandIn.Run(0.6f);
		Assert.True(hud.groupCinemaMessage.gameObject.activeSelf);
		Assert.True(hud.groupCinemaMessage.alpha >= 1f);
		Assert.True(hud.groupCinemaBars.alpha >= 1f);
		// After 0.6 s the message and bars are already opaque while fadeIn is only partway up.
		Assert.InRange(hud.fadeIn.alpha, 0.5f, 0.7f);

		hud.textBottom.text = string.Empty;
		manager.displayCinematicBars = false;
		hud.showBlackout = true;
		StandIn.Run(1.1f);
		Assert.False(hud.groupCinemaMessage.gameObject.activeSelf);
		Assert.False(hud.groupCinemaBars.gameObject.activeSelf);
		Assert.True(hud.imageBlackout.enabled);
		Assert.Equal(1f, hud.imageBlackout.color.a);
		hud.showBlackout = false;
		StandIn.Run(1.1f);
		Assert.False(hud.imageBlackout.enabled);

		hud.SetGrapplingHUDVisibility(true, true);
		Assert.True(hud.grappleHUD.activeSelf && hud.grappleHUDEmergencyWeapon.activeSelf);
		manager.playerController = new GameObject("Player").AddComponent<PlayerBehaviour>();
		// Disabling the player keeps its own Update out of the way, so only readyToClimb is set
		// for the HUD to read on the next step.
		manager.playerController.enabled = false;
		manager.playerController.readyToClimb = true;
		StandIn.Step();
		Assert.True(hud.climbPrompt.activeSelf);
	}

	[Fact]
	public void OldTopHudFadesItsBarsAndBlackout()
	{
		AbstractionGameManager manager = Game();
		managerTopUI hud = null;
		StandIn.Build(() => hud = Kit.Fill(new GameObject("TopUI").AddComponent<managerTopUI>()));
		hud.imageBlackBarTop.color = Color.clear;
		manager.displayCinematicBars = true;
		hud.showBlackout = false;
		StandIn.Run(0.6f);
		Assert.True(hud.imageBlackBarTop.enabled && hud.imageBlackBarBottom.color.a >= 1f);
		manager.displayCinematicBars = false;
		StandIn.Run(0.6f);
		Assert.False(hud.imageBlackBarTop.enabled);
		Assert.False(hud.imageBlackout.enabled);
		hud.showBlackout = true;
		StandIn.Run(1.1f);
		Assert.True(hud.imageBlackout.enabled && hud.imageBlackout.color.a >= 1f);
	}
}
