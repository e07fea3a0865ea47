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
