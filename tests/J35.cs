/*
 * Tests for a timed intro and two NPC controllers, each run without a player room. The helper
 * gives each NPC a row of markers and an animator, set through reflection. Setting story switches
 * then moves the NPC from marker to marker and picks its animation. The tests check the position
 * and the animations played.
 */
using UnityEngine;
using Xunit;

public class J35 : Scene
{
	AbstractionGameManager manager;

	/// <summary>
	/// Disables the initializer before the room callback runs, so only the objects the callback
	/// adds are active beyond the boot objects.
	/// </summary>
	void Boot(System.Action room)
	{
		Scenes.RegisterAll();
		StandIn.Build(() =>
		{
			Scenes.BuildBoot();
			Object.FindObjectOfType<AbstractionInitialize>().gameObject.SetActive(false);
			room();
		});
		manager = AbstractionGameManager.Instance;
	}

	// An NPC with its animator and the markers it walks to, each 10 m further along x.
	static T Npc<T>(string name, int markers) where T : MonoBehaviour
	{
		GameObject npc = new GameObject(name);
		Transform[] list = new Transform[markers];
		// Marker i sits at (10·i, 0, 0), so marker 2 is at x 20 and marker 3 at x 30.
		for (int i = 0; i < markers; i++) { list[i] = Kit.Object(null, name + "Marker" + i).transform; list[i].position = new Vector3(10 * i, 0, 0); }
		T controller = npc.AddComponent<T>();
		// Type.GetField returns null when T has no public field of that name, so T needs public
		// transformsList and animationManager fields.
		typeof(T).GetField("transformsList").SetValue(controller, list);
		typeof(T).GetField("animationManager").SetValue(controller, new[] { Kit.Add<Animator>(npc, "Model") });
		return controller;
	}

	[Fact]
	public void DrivingIntroLoadsTheRangerStationAfter15Seconds()
	{
		Boot(() => new GameObject("Intro").AddComponent<EventIntroDriving>());
		StandIn.Run(14.8f);
		Assert.Empty(StandIn.LoadedScenes);
		// Nothing is loaded at 14.8 s, and both scenes are loaded by 15.2 s.
		StandIn.Run(0.4f);
		Assert.Equal(new[] { "sceneLoader", "gameplayRangerStation" }, StandIn.LoadedScenes);
		Assert.NotNull(Object.FindObjectOfType<AbstractionRoomManager>());
	}

	[Fact]
	public void KevinMovesMarkerByMarkerAsTheStorySwitchesAreSet()
	{
		EventControllerKevinIntro kevin = null;
		Boot(() => kevin = Npc<EventControllerKevinIntro>("Kevin", 4));
		StandIn.Step();
		Assert.Equal(new[] { "talkingOnPhone" }, kevin.animationManager[0].played);
		Assert.Equal(Vector3.zero, kevin.transform.position);
		manager.SetSwitchStatusByName("ronnie finds box", true);
		StandIn.Step();
		// After "ronnie finds box", the current marker index is 0 and Kevin is still at the
		// origin.
		Assert.Equal(0, kevin.currentTransform);
		manager.SetSwitchStatusByName("register camping", true);
		StandIn.Step();
		// Each later switch puts Kevin exactly on the next marker within one Step: marker 2 at x
		// 20, then marker 3 at x 30.
		Assert.Equal(new Vector3(20, 0, 0), kevin.transform.position);
		Assert.Equal("standing", kevin.animationManager[0].played[1]);
		manager.SetSwitchStatusByName("ronnie checks grandpa box 1", true);
		StandIn.Step();
		Assert.Equal(new Vector3(30, 0, 0), kevin.transform.position);
	}

	[Fact]
	public void RonnieKneelsAtHisMarkerOnceKevinThanksTheRegistration()
	{
		EventControllerRonnieIntro ronnie = null;
		Boot(() => ronnie = Npc<EventControllerRonnieIntro>("Ronnie", 2));
		StandIn.Step();
		Assert.Empty(ronnie.animationManager[0].played);
		manager.SetSwitchStatusByName("kevin thanks registration", true);
		StandIn.Run(0.1f);
		// Ronnie stands on marker 1 at x 10 within 0.1 s of the switch, playing only "kneeling".
		Assert.Equal(new Vector3(10, 0, 0), ronnie.transform.position);
		Assert.Equal(new[] { "kneeling" }, ronnie.animationManager[0].played);
	}
}
