/*
 * Tests the weapon upgrade bench. Each test builds the item menu rig with a pistol in slot 0,
 * hangs a weapon customizer with six stat widgets beside the menu, and places a bench event in
 * front of the player. Opening goes from the bench prompt to the item menu's weapon pick, then to
 * the customizer, and Buy confirms an upgrade. Asserts read the actor's per-slot level arrays and
 * the game manager's currency fields, which are separate for story and EX mode.
 */
using UnityEngine;
using Xunit;

public class J44 : Scene
{
	AbstractionGameManager manager;
	AbstractionWeaponCustomizer customizer;
	AbstractionMainUIBottom Menu => ItemMenuRig.menu;
	AbstractionControllableActor Actor => ItemMenuRig.actor;

	// A pistol in inventory slot 0; the room's weapon customizer beside the item menu and its bench in
	// front of the player.
	void Start(int gameMode, bool withPrompt = true)
	{
		manager = Game();
		ItemMenuRig.Build(manager, gameMode, 4, 5);
		StandIn.Build(() =>
		{
			customizer = Kit.Fill(Kit.Add<AbstractionWeaponCustomizer>(Menu.transform.parent.gameObject, "WeaponCustomizer"));
			customizer.uiBottom = Menu;
			// The stat widgets are assigned by reflection to fields named itemStat plus the stat
			// name. A name with no matching public field makes GetField return null, and the
			// SetValue call then throws.
			foreach (string stat in new[] { "Power", "Reload", "Force", "Piercing", "FireRate", "Capacity" })
				typeof(AbstractionWeaponCustomizer).GetField("itemStat" + stat).SetValue(customizer, Kit.Fill(Kit.Add<AbstractionItemStat>(customizer.gameObject, stat)));
			GameObject bench = new GameObject("Bench");
			bench.transform.position = new Vector3(0, 1, 0.6f);
			bench.AddComponent<BoxCollider>().isTrigger = true;
			bench.AddComponent<AbstractionEventCore>();
			EventCustomizeWeapon customize = bench.AddComponent<EventCustomizeWeapon>();
			customize.itemMenu = Menu;
			EventInteractivePrompt prompt = bench.AddComponent<EventInteractivePrompt>();
			// Without a prompt the bench stays untagged and unlinked, so the contact test can open
			// it by walking in.
			if (!withPrompt) return;
			bench.tag = "EventPrompt";
			customize.eventPrompt = prompt;
		});
		StandIn.Step();
	}

	// The bench's prompt opens the item menu for picking a weapon; A on slot 0 opens the customizer.
	void OpenCustomizer()
	{
		Press("A");
		StandIn.Run(0.7f);
		Press("A");
		StandIn.Run(1f);
	}

	void Buy()
	{
		Press("A");
		Press("A");
		StandIn.Run(0.3f);
	}

	[Fact]
	public void TheBenchUpgradesThePistolsPowerWithStoryMoney()
	{
		Start(0);
		// The story purse starts at 600. After one Power upgrade it holds 100, so that first level
		// costs 500.
		manager.currencyMainPrimary = 600;
		OpenCustomizer();
		Assert.True(customizer.menuIsOpen);
		Assert.False(Menu.menuOpen);
		Assert.Equal("Pistol", customizer.textItemName.text);
		Assert.Equal("600", customizer.upgradeCurrency.text);
		Buy();
		Assert.Equal(1, Actor.itemInInventoryLevel1[0]);
		Assert.Equal(100, manager.currencyMainPrimary);
		Assert.Equal("100", customizer.upgradeCurrency.text);
		// B from the customizer steps back to the weapon pick in the item menu, which stays open.
		// A second B closes the menu and frees input.
		Press("B");
		Assert.False(customizer.menuIsOpen);
		Assert.True(Menu.menuOpen && Menu.weaponCustomizerOpen);
		StandIn.Run(0.3f);
		Press("B");
		Assert.False(Menu.menuOpen);
		Assert.False(Actor.playerBehaviour.inputLock);
	}

	// Each mode pays with its own money: the other mode's money does not count.
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void TooLittleMoneyBuysNothing(int gameMode)
	{
		Start(gameMode);
		// The current mode's purse holds 400 and the other holds 10000. 400 is below the 500 the
		// first level cost in the story test, so nothing is bought and both amounts stay.
		manager.currencyMainPrimary = gameMode == 0 ? 400 : 10000;
		manager.currencyEXPrimary = gameMode == 0 ? 10000 : 400;
		OpenCustomizer();
		Buy();
		Assert.Equal(0, Actor.itemInInventoryLevel1[0]);
		Assert.Equal(new[] { 400, 10000 }, gameMode == 0 ? new[] { manager.currencyMainPrimary, manager.currencyEXPrimary } : new[] { manager.currencyEXPrimary, manager.currencyMainPrimary });
		Assert.True(customizer.messageWindow.activeSelf);
		Assert.Equal("Insufficient Funds.", customizer.textErrorMessage.text);
	}

	[Fact]
	public void PastLevelTenAnUpgradeAlsoTakesAPart()
	{
		Start(0);
		manager.currencyMainPrimary = 100000;
		OpenCustomizer();
		// The Force level lives in itemInInventoryLevel3, set here to 10 after the customizer
		// opened. One DPadDown puts the cursor on Force, as the upgrade text asserted later shows.
		Actor.itemInInventoryLevel3[0] = 10;
		Press("DPadDown");
		Buy();
		// Without an upgrade part the purchase fails before any money is taken, so both the level
		// and the money stay unchanged.
		Assert.Equal("Insufficient Upgrade Parts.", customizer.textErrorMessage.text);
		Assert.Equal(10, Actor.itemInInventoryLevel3[0]);
		Assert.Equal(100000, manager.currencyMainPrimary);
		// With one part the same Buy succeeds. It raises Force to 11, uses up the part and takes
		// 10500 money.
		manager.currencyUpgradeParts3 = 1;
		Buy();
		Assert.Equal("Upgrade Force to Level 11", customizer.upgradeText.text);
		Assert.Equal(11, Actor.itemInInventoryLevel3[0]);
		Assert.Equal(0, manager.currencyUpgradeParts3);
		Assert.Equal(100000 - 10500, manager.currencyMainPrimary);
	}

	[Fact]
	public void WalkingIntoABenchWithoutAPromptOpensTheWeaponPick()
	{
		Start(0, false);
		// Without a prompt, contact alone opens the weapon pick, and the menu records this
		// customizer and locks input.
		StandIn.Run(0.1f);
		Assert.True(Menu.menuOpen && Menu.weaponCustomizerOpen);
		Assert.Same(customizer, Menu.weaponCustomizer);
		Assert.True(Actor.playerBehaviour.inputLock);
	}
}
