/*
 * Builds in code the objects that each scene on the path from boot to a playable room would hold,
 * and registers each builder with StandIn under its scene name, so loading that name runs the
 * builder. Much of the wiring goes through Kit.Fill, which gives every null public field of a
 * listed part type a child object or a blank placeholder. Each builder then sets the fields Fill
 * does not reach, such as arrays and references to other scripts. Rooms share BuildRoom and
 * ItemMenu, and the player prefab is registered as a resource under its folder path.
 */
using UnityEngine;
using UnityEngine.UI;

// What the scene files on the path from boot to a playable room hold, built in code and registered
// with the engine stand-in; the player prefab is registered as the asset folder would hold it.
public static class Scenes
{
	public const string Boot = "boot";
	/// <summary>
	/// Each name here becomes a registered room scene with the same content; only the area name
	/// passed to BuildRoom differs.
	/// </summary>
	public static readonly string[] Rooms = { "gameplayPrologueRanch", "gameplayZeroChapterInteriorHouseArnalt", "frontierFightersHub",
		"gameplayInteriorMotelRoom1", "gameplaySilverFallsOldTown", "gameplayRangerStation", "gameplayTrailheadStart" };

	public static void RegisterAll()
	{
		StandIn.RegisterScene(Boot, BuildBoot);
		StandIn.RegisterScene("splashHalloween", BuildSplash);
		StandIn.RegisterScene("gameplayANDROIDDesert1", BuildTitle);
		StandIn.RegisterScene("loadNextSceneEmpty", () => new GameObject("Loader").AddComponent<AbstractionEmptySceneLoader>());
		StandIn.RegisterScene("loadNextScene", BuildLoader);
		StandIn.RegisterScene("sceneLoader", () => new GameObject("SceneLoader").AddComponent<managerSceneLoader>());
		// The foreach variable is fresh on each pass, so each lambda keeps its own room name; the
		// returned room manager and menu are not needed here.
		foreach (string room in Rooms) StandIn.RegisterScene(room, () => { BuildRoom(room, 0, Vector3.zero, 0f); ItemMenu(); });
		StandIn.RegisterResource("PlayerPrefabs/PlayerRominic1", PlayerPrefab());
	}

	// The first scene: the persistent game manager with its music player, control layer, effects pool
	// and HUD, the item tables, and the script that starts the game.
	public static void BuildBoot()
	{
		GameObject managerObject = new GameObject("AbstractionGameManager");
		AbstractionGameManager manager = managerObject.AddComponent<AbstractionGameManager>();
		manager.musicPlayer = managerObject.AddComponent<AudioSource>();
		manager.controlLayer = managerObject.AddComponent<ElrilioControlLayer>();
		manager.currentCharacterCostumeID = new int[12];
		AbstractionEffectsPoolManager pool = Kit.Add<AbstractionEffectsPoolManager>(managerObject, "EffectsPool");
		pool.hitFleshEffect = Kit.Many<AbstractionReusableEffect>(pool.gameObject, "FleshHit", 2);
		// Fill gives each pooled effect its own children and placeholders; the pool itself only
		// receives the array.
		foreach (AbstractionReusableEffect effect in pool.hitFleshEffect) Kit.Fill(effect);
		manager.effectsPool = pool;
		// The HUD top sits under a Canvas child of the manager object, and its part fields are
		// filled under HUDTop.
		Kit.Fill(Kit.Add<AbstractionMainUITop>(Kit.Object(managerObject, "Canvas"), "HUDTop"));
		Kit.Add<AbstractionPauseMenu>(managerObject, "PauseMenu").topPauseScreen = Kit.Object(managerObject, "PauseScreen");
		// With a null parent the core becomes its own root object rather than a child of the game
		// manager.
		Kit.Add<AbstractionCore>(null, "AbstractionCore").databaseItems = Items();
		Kit.Fill(new GameObject("Initialize").AddComponent<AbstractionInitialize>());
	}

	// Item table: 0 none, 1 a consumable that heals, 2 and 3 key items, 4 a pistol, 5 its ammunition, 6 a knife.
	public static DatabaseAbstractionInventoryItem[] Items()
	{
		// All 47 entries are created, so no index of the table is null; the loop gives each one a
		// default name and type, which the lines below override for indices 1, 4, 5 and 6.
		DatabaseAbstractionInventoryItem[] items = new DatabaseAbstractionInventoryItem[47];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = ScriptableObject.CreateInstance<DatabaseAbstractionInventoryItem>();
			items[i].itemName = "Item " + i;
			// An entry that is not overridden stays a key item named by its index; index 20, for
			// example, is "Item 20".
			items[i].itemType = DatabaseAbstractionInventoryItem.itemCategory.KeyItem;
		}
		items[1].itemName = "Bandage"; items[1].itemType = DatabaseAbstractionInventoryItem.itemCategory.Consumable;
		items[1].itemUsageHealthEffect = 50; items[1].itemMaxStackSize = 5;
		items[4].itemName = "Pistol"; items[4].itemType = DatabaseAbstractionInventoryItem.itemCategory.MainWeapon;
		// The pistol holds a reference to the entry at index 5, so naming that entry afterwards
		// still reaches the same object.
		items[4].ammunitionType = items[5]; items[4].weaponPower = 20;
		items[5].itemName = "Bullets"; items[5].itemType = DatabaseAbstractionInventoryItem.itemCategory.Ammunition; items[5].itemMaxStackSize = 50;
		items[6].itemName = "Knife"; items[6].itemType = DatabaseAbstractionInventoryItem.itemCategory.SecondaryWeapon; items[6].weaponPower = 10;
		return items;
	}

	public static void BuildSplash()
	{
		AbstractionFadeTransitionManager fade = FadeManager();
		new GameObject("Splash").AddComponent<SilverFallsSplash>().fadeManager = fade;
	}

	public static AbstractionFadeTransitionManager FadeManager()
	{
		AbstractionFadeTransitionManager fade = Kit.Fill(new GameObject("FadeTransition").AddComponent<AbstractionFadeTransitionManager>());
		// Fill has just created fadeGroup as a child CanvasGroup; starting it at alpha 0 keeps the
		// screen clear until TriggerFadeOut raises it by 1 per second.
		fade.fadeGroup.alpha = 0f;
		return fade;
	}

	public static void BuildTitle()
	{
		// Fill runs first and does not set array fields or the fade manager, which is why the
		// lines after it assign those.
		SilverFalls3DSTitleScreen title = Kit.Fill(new GameObject("TitleScreen").AddComponent<SilverFalls3DSTitleScreen>());
		title.fadeManager = FadeManager();
		title.itemsMainMenu = new RectTransform[5];
		for (int i = 0; i < 5; i++)
		{
			Text row = Kit.Add<Text>(title.gameObject, "Row" + i);
			row.text = new[] { "Prologue", "Zero Chapter", "Frontier Fighters", "Motel", "Old Town" }[i];
			// Rows stack downward 40 units apart: y is 0, -40, -80, -120 and -160 for rows 0 to 4.
			row.rectTransform.position = new Vector3(0, -40 * i, 0);
			title.itemsMainMenu[i] = row.rectTransform;
		}
		// One CanvasGroup, on the title object itself, covers the whole menu.
		title.menuGroups = new[] { title.gameObject.AddComponent<CanvasGroup>() };
	}

	public static void BuildLoader()
	{
		AbstractionSceneLoader loader = Kit.Fill(new GameObject("SceneLoader").AddComponent<AbstractionSceneLoader>());
		// Set after Fill, so the progress bar points to the loader's own object rather than to a
		// child.
		loader.LoadingProgressBar = loader.gameObject.AddComponent<CanvasGroup>();
	}

	// A room: its manager, a spawn point and the floor the player stands on.
	public static AbstractionRoomManager BuildRoom(string areaName, int spawnPointID, Vector3 spawnPosition, float spawnYaw)
	{
		AbstractionRoomManager room = new GameObject("RoomManager").AddComponent<AbstractionRoomManager>();
		room.areaName = areaName;
		room.isActive = true;
		// The spawn point is its own root object, not a child of the room manager, and carries the
		// ID the room was built with.
		AbstractionSpawnPoint spawn = new GameObject("SpawnPoint" + spawnPointID).AddComponent<AbstractionSpawnPoint>();
		spawn.spawnPointID = spawnPointID;
		spawn.transform.position = spawnPosition;
		// Only yaw is applied; BuildRoom calls from RegisterAll pass 0, so the spawn faces along
		// world forward.
		spawn.transform.eulerAngles = new Vector3(0, spawnYaw, 0);
		return room;
	}

	// A room's HUD bottom as its scene holds it: the item menu with its inventory slots, action and
	// equip lists, and the storage box beside it.
	public static AbstractionMainUIBottom ItemMenu()
	{
		GameObject hud = Kit.Object(null, "HUDBottom");
		AbstractionInventoryStorage storage = Kit.Fill(Kit.Add<AbstractionInventoryStorage>(hud, "Storage"));
		// Storage gets 69 slots, each one filled by Slots, and the next loop gives each slot
		// object a RectTransform at the same index.
		storage.storageSlots = Slots(storage.gameObject, "storageSlot", 69);
		storage.rectTransformSlots = new RectTransform[69];
		for (int i = 0; i < 69; i++) storage.rectTransformSlots[i] = storage.storageSlots[i].gameObject.AddComponent<RectTransform>();
		AbstractionMainUIBottom menu = Kit.Fill(Kit.Add<AbstractionMainUIBottom>(hud, "ItemMenu"));
		menu.storage = storage;
		menu.inventorySlots = Slots(menu.gameObject, "inventorySlot", 15);
		menu.inventoryRectTransforms = new RectTransform[15];
		menu.inventoryButton = new GameObject[15];
		for (int i = 0; i < 15; i++)
		{
			menu.inventoryRectTransforms[i] = menu.inventorySlots[i].gameObject.AddComponent<RectTransform>();
			menu.inventoryButton[i] = Kit.Object(menu.gameObject, "inventoryButton" + i);
		}
		// The action slots are parented under the actionButton object that Fill created on the
		// line with the menu, so that Fill has to come before this line.
		menu.actionRectTransforms = Kit.Many<RectTransform>(menu.actionButton, "actionSlot", 4);
		menu.actionButtons = new GameObject[4];
		// actionButtons and actionRectTransforms share objects index by index, so entry i of each
		// is the same slot.
		for (int i = 0; i < 4; i++) menu.actionButtons[i] = menu.actionRectTransforms[i].gameObject;
		menu.selectEquipOptionsRectTransforms = Kit.Many<RectTransform>(menu.selectEquipOptionsButton, "equipOption", 2);
		// Slots with a count of 1 returns a one-element array, and its only entry is taken for
		// each equip slot.
		menu.equipMainSlot = Slots(menu.gameObject, "equipMain", 1)[0];
		menu.equipSecondSlot = Slots(menu.gameObject, "equipSub", 1)[0];
		menu.equipEmergencySlot = Slots(menu.gameObject, "equipEmergency", 1)[0];
		return menu;
	}

	static AbstractionInventorySlot[] Slots(GameObject parent, string name, int count)
	{
		// The numbered names come from Kit.Many, for example storageSlot0 to storageSlot68 for the
		// storage.
		AbstractionInventorySlot[] slots = Kit.Many<AbstractionInventorySlot>(parent, name, count);
		foreach (AbstractionInventorySlot slot in slots) Kit.Fill(slot);
		return slots;
	}

	// The player prefab: controller, actor, character controller, camera rig, animator, IK and the
	// check zone that finds prompts.
	public static GameObject PlayerPrefab()
	{
		GameObject player = StandIn.Prefab("PlayerRominic1");
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		PlayerBehaviour behaviour = player.AddComponent<PlayerBehaviour>();
		AbstractionControllableActor actor = player.AddComponent<AbstractionControllableActor>();
		actor.isPrimaryCharacter = true;
		actor.maxHealth = 100;
		actor.currentHealth = 100;
		behaviour.controllableActor = actor;
		actor.playerBehaviour = behaviour;
		behaviour.playerAnimator = Kit.Add<Animator>(player, "Model");
		// The IK component lives on the Model child, beside the Animator, not on the player root.
		Kit.Add<Generics.Dynamics.InverseKinematics>(behaviour.playerAnimator.gameObject, "IK");
		CameraBehaviour cameraBehaviour = player.AddComponent<CameraBehaviour>();
		behaviour.cameraBehaviour = cameraBehaviour;
		cameraBehaviour.primaryCamera = Kit.Add<Camera>(player, "PlayerCamera");
		// The player camera is the only object here tagged MainCamera.
		cameraBehaviour.primaryCamera.tag = "MainCamera";
		AbstractionPlayerCheckZone zone = Kit.Add<AbstractionPlayerCheckZone>(player, "CheckZone");
		zone.tag = "CheckZone";
		// The check zone sits on layer 2, one unit up and one unit in front of the player.
		zone.gameObject.layer = 2;
		zone.transform.localPosition = new Vector3(0, 1, 1);
		SphereCollider zoneCollider = zone.gameObject.AddComponent<SphereCollider>();
		zoneCollider.isTrigger = true;
		// The trigger sphere is kept in the zone's own collider field as well as on its object.
		zone.collider = zoneCollider;
		zone.controllableActor = actor;
		actor.weaponHolderMelee = Kit.Object(player, "HandRight");
		// The melee holder and weaponRight are the same object.
		actor.weaponRight = actor.weaponHolderMelee;
		actor.weaponHolderEmergency = Kit.Object(player, "HandLeft");
		actor.footstepAudioSources = new[] { Kit.Add<AudioSource>(player, "Footsteps") };
		behaviour.grapplerPosition = Kit.Object(player, "GrapplerPosition");
		behaviour.grapplerPosition.transform.localPosition = new Vector3(0, 0, 0.6f);
		SphereCollider sound = Kit.Add<SphereCollider>(player, "SoundZone");
		sound.isTrigger = true;
		// The sound zone starts with radius 0; PlayerBehaviour sets its range while the player
		// moves and sets it back to 0 when the player stops.
		sound.radius = 0f;
		sound.gameObject.layer = 19;
		sound.gameObject.AddComponent<AbstractionSoundZone>();
		actor.IKHandleHandLeft = Kit.Object(player, "IKHandleHandLeft").transform;
		actor.IKHandleHandRight = Kit.Object(player, "IKHandleHandRight").transform;
		// Fields are looked up by name, so renaming one of these fields makes GetField return null
		// and SetValue throw.
		foreach (string holder in new[] { "IKContainerBody", "IKContainerHandLeft", "IKContainerHandRight" })
			typeof(AbstractionControllableActor).GetField(holder).SetValue(actor, Kit.Object(player, holder).transform);
		// Each pose field gets a two-element array with the L object first and the R object
		// second, all made as children of the player.
		foreach (string pose in new[] { "IKPositionNeutral", "IKPositionPistol1Hands", "IKPositionPistol2Hands", "IKPositionPistol3Hands",
			"IKPositionShotgun1Hands", "IKPositionRifle1Hands", "IKPositionSMGHands", "IKPositionRPGHands" })
			typeof(AbstractionControllableActor).GetField(pose).SetValue(actor, new[] { Kit.Object(player, pose + "L").transform, Kit.Object(player, pose + "R").transform });
		return player;
	}
}
