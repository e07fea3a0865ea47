using UnityEngine;
using Xunit;

public class J29 : Scene
{
	AbstractionGameManager manager;
	AbstractionDynamicTreasure treasure;
	AbstractionTreasureChest chest;

	// An EX bonus chest in front of the player with the item it holds; the item table has 55 entries.
	void Start(int reward, int difficulty)
	{
		// Fixed seed so the rolled item repeats between runs.
		Random.InitState(29);
		manager = Game();
		manager.gameMode = 1;
		// Element 0 is the reward; opening the chest sets it to 0.
		manager.EXModeReward = new[] { reward, 2 };
		manager.EXRewardDifficulty = difficulty;
		AbstractionCore core = AbstractionCore.Instance;
		DatabaseAbstractionInventoryItem[] items = new DatabaseAbstractionInventoryItem[55];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = ScriptableObject.CreateInstance<DatabaseAbstractionInventoryItem>();
			items[i].itemName = "Reward" + i;
			// Stack sizes cycle 1 to 3, so a full-stack quantity is checkable.
			items[i].itemMaxStackSize = i % 3 + 1;
		}
		core.databaseItems = items;
		core.databaseSkills = new DatabaseAbstractionSkill[20];
		for (int i = 0; i < 20; i++) (core.databaseSkills[i] = ScriptableObject.CreateInstance<DatabaseAbstractionSkill>()).skillName = "Skill" + i;
		WorldRig.Room(Vector3.zero);
		StandIn.Build(() =>
		{
			Collider box = WorldRig.Trigger<SphereCollider>(null, "Chest", "EventPrompt", new Vector3(0, 1, 1.5f));
			box.gameObject.AddComponent<EventInteractivePrompt>().interactionTitle = "Open";
			box.gameObject.AddComponent<AbstractionEventCore>().eventCollider = box;
			chest = box.gameObject.AddComponent<AbstractionTreasureChest>();
			chest.chestAnimator = Kit.Add<Animator>(box.gameObject, "Lid");
			chest.boxCollider = box;
			chest.itemCollider = WorldRig.Trigger<SphereCollider>(box.gameObject, "Item", "EventPrompt", Vector3.zero);
			// Off until the lid has opened; enabled about 1 s after the press.
			chest.itemCollider.enabled = false;
			chest.itemCollider.gameObject.AddComponent<EventInteractivePrompt>().interactionTitle = "Take";
			box.gameObject.AddComponent<EventTreasureChest>().eventPrompt = box.GetComponent<EventInteractivePrompt>();
			treasure = Kit.Fill(new GameObject("Treasure").AddComponent<AbstractionDynamicTreasure>());
			treasure.treasureChestEvent = box.GetComponent<EventTreasureChest>();
			treasure.treasureChest = box.GetComponent<AbstractionEventCore>();
			treasure.itemEventCore = chest.itemCollider.gameObject.AddComponent<AbstractionEventCore>();
		});
		StandIn.Run(0.2f);
	}

	[Fact]
	public void OpeningTheChestConsumesTheRewardAndFreesTheRolledItem()
	{
		Start(1, 1);
		AbstractionEventCore item = treasure.itemEventCore;
		Assert.NotNull(item.itemPickup);
		// The item comes as a full stack.
		Assert.Equal(item.itemPickup.itemMaxStackSize, item.itemQuantity);
		// At difficulty 1 the boost stays within 0 to 1.
		Assert.InRange(item.boostedStatLevels, 0, 1);
		Assert.Equal("Take " + item.itemPickup.itemName, item.prompt.interactionTitle);
		Press("A");
		Assert.Contains("OpenChest", chest.chestAnimator.triggers);
		Assert.Equal(0, manager.EXModeReward[0]);
		Assert.False(treasure.rewardSign.activeSelf);
		Assert.False(chest.itemCollider.enabled);
		StandIn.Run(1.1f);
		Assert.True(chest.itemCollider.enabled);
		Assert.False(chest.boxCollider.enabled);
	}

	[Fact]
	public void AClaimedChestRemovesItself()
	{
		Start(0, 1);
		// With the reward at 0 the treasure is destroyed during the start-up run.
		Assert.True(treasure == null);
	}

	[Fact]
	public void TheSecondRewardRollsSkillsAndBoostsByDifficulty()
	{
		Start(2, 0);
		int[] rolls = new int[40];
		// The sum checks skill and boost together: at difficulty 0 both stay 0 over 40 rolls.
		for (int i = 0; i < 40; i++) { treasure.SetRandomTreasure(); rolls[i] = treasure.itemEventCore.attachedSkill + treasure.itemEventCore.boostedStatLevels; }
		Assert.All(rolls, r => Assert.Equal(0, r));
		manager.EXRewardDifficulty = 2;
		// At difficulty 2 the boost reaches up to 3 and some roll out of 40 attaches a skill.
		for (int i = 0; i < 40; i++) { treasure.SetRandomTreasure(); rolls[i] = treasure.itemEventCore.attachedSkill; Assert.InRange(treasure.itemEventCore.boostedStatLevels, 0, 3); }
		// Some roll out of the 40 attaches a skill.
		Assert.Contains(rolls, r => r > 0);
	}
}
