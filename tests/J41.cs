/*
 * Checks three kinds of room visibility components. A trigger zone hides its container's renderers
 * at startup and shows them once the player walks in. A component hides its own renderers while a
 * target object is beyond a maximum distance. Other components react to a switch by keeping,
 * deactivating or destroying objects, or by putting a new texture on a renderer's material. Each
 * test builds its objects inside the callback given to Boot, then drives frames through StandIn
 * and reads the components' state.
 */
using UnityEngine;
using Xunit;

public class J41 : Scene
{
	AbstractionGameManager manager;

	/// <summary>
	/// Room builds the scene around the callback and returns its game manager. The field keeps that
	/// manager so tests can set switches and the left stick.
	/// </summary>
	void Boot(System.Action room)
	{
		manager = Room(room);
	}

	static Renderer[] Renderers(GameObject parent, int count) { return Kit.Many<MeshRenderer>(parent, "Mesh", count); }

	[Fact]
	public void WalkingIntoAZoneShowsItsHiddenBuilding()
	{
		RendererGroupVisibilityController zone = null;
		Boot(() =>
		{
			zone = Kit.Add<RendererGroupVisibilityController>(null, "InteriorZone");
			zone.transform.position = new Vector3(0, 1, 4);
			zone.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			zone.renderersContainerObject = Kit.Object(null, "Interior");
			Renderers(zone.renderersContainerObject, 3);
			zone.makeInvisibleOnStartup = true;
			zone.targetRendererVisibility = true;
		});
		// A short run lets startup hide the container's renderers before the player moves. All
		// three must be disabled by then.
		StandIn.Run(0.1f);
		Assert.Equal(3, zone.listOfRenderers.Length);
		Assert.All(zone.listOfRenderers, r => Assert.False(r.enabled));
		// Holding the stick forward for 1.5 seconds walks the player into the trigger placed 4
		// units ahead, which turns the renderers on.
		manager.controlLayer.ControlStickLeft = new Vector2(0, 1);
		StandIn.Run(1.5f);
		Assert.All(zone.listOfRenderers, r => Assert.True(r.enabled));
	}

	[Fact]
	public void FarObjectsHideAndShowAgainNearTheirTarget()
	{
		SetVisibilityFromDistance far = null;
		GameObject truck = null;
		Boot(() =>
		{
			truck = Kit.Object(null, "Truck");
			far = Kit.Add<SetVisibilityFromDistance>(null, "Mountain");
			Renderers(far.gameObject, 2);
			far.maxDistance = 50f;
			far.targetMainObject = truck;
		});
		// A distance exactly at maxDistance still counts as near. At 50 units the renderers show,
		// at 51 they hide, and back at 10 they show again.
		truck.transform.position = new Vector3(0, 0, 50);
		StandIn.Run(1.5f);
		Assert.All(far.GetComponentsInChildren<Renderer>(), r => Assert.True(r.enabled));
		truck.transform.position = new Vector3(0, 0, 51);
		StandIn.Run(1.5f);
		Assert.All(far.GetComponentsInChildren<Renderer>(), r => Assert.False(r.enabled));
		truck.transform.position = new Vector3(0, 0, 10);
		StandIn.Run(1.5f);
		Assert.All(far.GetComponentsInChildren<Renderer>(), r => Assert.True(r.enabled));
	}

	[Fact]
	public void SwitchesDecideExistenceAndTexturesAtLoad()
	{
		SetExistenceBySwitch hidden = null, destroyed = null, needsFalse = null, unnamed = null;
		ChangeMaterialViaSwitch poster = null, sign = null;
		Texture2D torn = new Texture2D();
		Boot(() =>
		{
			SetExistenceBySwitch Make(string name, bool ifTrue, bool ifFalse)
			{
				SetExistenceBySwitch s = Kit.Add<SetExistenceBySwitch>(null, "Thing");
				s.switchName = name;
				s.existIfSwitchIsTrue = ifTrue;
				s.existIfSwitchIsFalse = ifFalse;
				return s;
			}
			// Both objects exist only while "get gear" is false, so setting it true removes them.
			// destroyed is destroyed rather than deactivated, which Unity's null comparison in the
			// assert detects.
			hidden = Make("get gear", false, true);
			destroyed = Make("get gear", false, true);
			destroyed.forceDestructionViaSwitch = true;
			needsFalse = Make("register camping", true, false);
			// With no switch name the object stays active, even though it exists for neither
			// switch value.
			unnamed = Make("", false, false);
			poster = Kit.Add<ChangeMaterialViaSwitch>(null, "Poster");
			sign = Kit.Add<ChangeMaterialViaSwitch>(null, "Sign");
			foreach (ChangeMaterialViaSwitch c in new[] { poster, sign })
			{
				c.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material();
				c.newTexture = torn;
			}
			poster.switchName = "get gear";
			sign.switchName = "register camping";
		});
		// One step after setting the switch is all the components get to act on it.
		manager.SetSwitchStatusByName("get gear", true);
		StandIn.Step();
		Assert.False(hidden.gameObject.activeSelf);
		Assert.True(destroyed == null);
		Assert.False(needsFalse.gameObject.activeSelf);
		Assert.True(unnamed.gameObject.activeSelf);
		// The poster's switch is true, so its renderer's material carries the new texture. The
		// sign's switch stays false, so its shared material has no main texture.
		Assert.Same(torn, poster.GetComponent<Renderer>().material.GetTexture("_MainTex"));
		Assert.Null(sign.GetComponent<Renderer>().sharedMaterial.GetTexture("_MainTex"));
	}
}
