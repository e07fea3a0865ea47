using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a clean engine stand-in; the helpers build scene objects as a scene file holds them.
public abstract class Scene
{
	protected Scene() { StandIn.Reset(); }

	// The boot scene's persistent objects (game manager, control layer, HUD, item tables) with every
	// scene registered, without the boot script that would move on to the splash.
	protected static AbstractionGameManager Game()
	{
		Scenes.RegisterAll();
		StandIn.Build(Scenes.BuildBoot);
		Object.DestroyImmediate(Object.FindObjectOfType<AbstractionInitialize>().gameObject);
		StandIn.Step();
		return AbstractionGameManager.Instance;
	}

	// The boot scene's persistent objects and a room whose player spawns at the origin facing +z, with
	// what room() adds; the save slot of character 0 carries one of each given item.
	protected static AbstractionGameManager Room(System.Action room, params int[] carried)
	{
		Scenes.RegisterAll();
		StandIn.Build(() =>
		{
			Scenes.BuildBoot();
			Object.FindObjectOfType<AbstractionInitialize>().gameObject.SetActive(false);
			Scenes.BuildRoom("gameplayRangerStation", 0, Vector3.zero, 0f);
			room();
		});
		AbstractionGameManager manager = AbstractionGameManager.Instance;
		for (int i = 0; i < carried.Length; i++) { manager.storyGameCharacterData[0].itemInInventoryID[i] = carried[i]; manager.storyGameCharacterData[0].itemInInventoryQuantity[i] = 1; }
		return manager;
	}

	// The left stick held forward for that long, then let go and the given time to settle.
	protected static void Walk(float seconds, float settle = 0f)
	{
		ElrilioControlLayer layer = AbstractionGameManager.Instance.controlLayer;
		layer.ControlStickLeft = new Vector2(0, 1);
		StandIn.Run(seconds);
		layer.ControlStickLeft = Vector2.zero;
		StandIn.Run(settle);
	}

	// Presses and lets go of a control-layer button ("A", "DPadUp", "Start", ...) over two frames.
	protected static void Press(string button)
	{
		ElrilioControlLayer layer = AbstractionGameManager.Instance.controlLayer;
		layer.SendMessage("pushButton" + button);
		StandIn.Step();
		layer.SendMessage("releaseButton" + button);
		StandIn.Step();
	}

	protected static GameObject Child(GameObject parent, string path)
	{
		GameObject go = parent;
		foreach (string part in path.Split('/'))
		{
			Transform found = go.transform.Find(part);
			if (found == null) { found = new GameObject(part).transform; found.SetParent(go.transform, false); }
			go = found.gameObject;
		}
		return go;
	}
}
