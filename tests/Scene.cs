using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a clean engine stand-in; the helpers build scene objects as a scene file holds them.
public abstract class Scene
{
	protected Scene() { StandIn.Reset(); }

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
