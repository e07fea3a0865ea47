/*
 * Tests the skill board, which is built at runtime with two skill slots and one link piece. Its
 * internal types are reached only through reflection helpers. Moving the link onto a slot lights
 * it and sets the matching skill flag in the extra-mode data of character 2. Resetting clears all
 * flags, and a later frame relights only the slots still under the link.
 */
using UnityEngine;
using Xunit;

// The board and its skill slots are internal classes of the game: the scene reaches them by type name.
public class J45 : Scene
{
	AbstractionGameManager manager;
	Component board;
	Component[] skills = new Component[2];
	AbstractionSFSkillLinkObject link;

	/// <summary>
	/// Types are looked up by name in the assembly that holds AbstractionSFSkillLinkObject. The
	/// other helpers read, write and call public members by name.
	/// </summary>
	static Component Add(GameObject go, string type) { return go.AddComponent(typeof(AbstractionSFSkillLinkObject).Assembly.GetType(type)); }
	static object Get(Component c, string field) { return c.GetType().GetField(field).GetValue(c); }
	static void Set(Component c, string field, object value) { c.GetType().GetField(field).SetValue(c, value); }
	static void Call(Component c, string method) { c.GetType().GetMethod(method).Invoke(c, null); }

	// A board with two skill slots of character 2 (skills 5 and 6) one unit apart, and a link piece
	// beside the board.
	void Start()
	{
		manager = Game();
		StandIn.Build(() =>
		{
			board = Add(Kit.Object(null, "SkillBoard"), "AbstractionSFSkillBoard");
			for (int i = 0; i < 2; i++)
			{
				GameObject slot = Kit.Object(board.gameObject, "Skill" + i);
				slot.tag = "SkillBoardSkil";
				slot.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
				slot.transform.position = new Vector3(i, 0, 0);
				// Each slot targets character 2, with skill 5 for the slot at x = 0 and skill 6
				// for the slot at x = 1.
				skills[i] = Kit.Fill(Add(slot, "AbstractionSFSkillBoardSkill"));
				Set(skills[i], "targetCharacterID", 2);
				Set(skills[i], "targetSkillID", 5 + i);
			}
			link = Kit.Add<AbstractionSFSkillLinkObject>(null, "Link");
			link.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			link.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			// The link starts 5 units along z, so it touches neither slot until a test moves it.
			link.transform.position = new Vector3(0, 0, 5);
			Set(board, "skillLinks", new[] { link });
		});
		StandIn.Step();
	}

	/// <summary>
	/// A slot counts as lit only when both its isActivated flag and its activated graphic say so.
	/// </summary>
	bool Lit(int i) { return (bool)Get(skills[i], "isActivated") && ((Renderer)Get(skills[i], "activatedGraphic")).enabled; }
	/// <summary>
	/// Equipped reads the extra-mode data of character 2, the character both slots target.
	/// </summary>
	bool Equipped(int skill) { return manager.extraGameCharacterData[2].skillEquipped[skill]; }

	[Fact]
	public void LinkOnASkillLightsAndEquipsIt()
	{
		Start();
		// At x = 1 the link lies on slot 1 only, so skill 6 equips and skill 5 does not.
		link.transform.position = new Vector3(1, 0, 0);
		StandIn.Step();
		Assert.True(Lit(1) && Equipped(6));
		Assert.False(Lit(0) || Equipped(5));
		// Character 2 in EX mode enters the hub with the skill on.
		manager.gameMode = 1;
		manager.currentCharacterID = 2;
		// Loading the hub in mode 1 as character 2 shows the equipped flag carried over to the
		// spawned actor.
		StandIn.LoadScene("frontierFightersHub");
		StandIn.Run(0.5f);
		Assert.True(manager.playerController.controllableActor.skillEquipped[6]);
	}

	[Fact]
	public void ResetClearsTheBoardAndRelightsOnlySkillsUnderALink()
	{
		Start();
		// The link visits slot 0 and then slot 1, so both skills end up equipped.
		link.transform.position = new Vector3(0, 0, 0);
		StandIn.Step();
		link.transform.position = new Vector3(1, 0, 0);
		StandIn.Step();
		Assert.True(Equipped(5) && Equipped(6));
		// The two resets together clear every flag. The 0.3 second run afterwards lets the link,
		// still on slot 1, light it again.
		Call(board, "ResetAllSkills");
		Call(board, "ResetAllSkillLinkObjects");
		Assert.False(Equipped(5) || Equipped(6) || Lit(1));
		StandIn.Run(0.3f);
		Assert.True(Lit(1) && Equipped(6));
		Assert.False(Lit(0) || Equipped(5));
	}
}
