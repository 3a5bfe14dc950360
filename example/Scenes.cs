// The scenes the scripts load, built from blank placeholder objects (there is no art and no scene
// file here), with the game's scripts attached and their fields wired as the Inspector would.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// Builds one scene's objects by its name. Prefabs runs only while Host.prefabs is empty, so
	/// the first Build of any scene makes the shared templates and later calls reuse them. The
	/// scene methods below read Host.prefabs by name and would throw KeyNotFoundException without
	/// them. An unknown name throws ArgumentException, after that step has run.
	/// </summary>
	public static void Build(string scene)
	{
		if (Host.prefabs.Count == 0) Prefabs();
		switch (scene)
		{
			case "MainMenuScene": MainMenu(); break;
			// Each loading scene is a single object named Loading that carries only its screen
			// script.
			case "LoadingScene": Make("Loading").AddComponent<LoadingScreen>(); break;
			case "MMLoadingScene": Make("Loading").AddComponent<MMLoadingScreen>(); break;
			case "MainScene_Last": MainScene(); break;
			case "Tutorial": Tutorial(); break;
			default: throw new ArgumentException("no scene " + scene);
		}
	}

	/// <summary>A blank object at a place local to its parent, with a size that its collider takes.</summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, float sx = 1, float sy = 1, float sz = 1, params Type[] components)
	{
		// The parent is set before localPosition and localScale, so x, y, z and sx, sy, sz are in
		// the parent's space. With no parent they are world values. Component types are added in
		// the given order, after the transform is placed.
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localScale = new Vector3(sx, sy, sz);
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	/// <summary>
	/// A button is a 1.5 by 0.8 by 0.2 box, at z 10 unless told otherwise. Its BoxCollider, sized
	/// by that scale, is what a touch ray hits. Extra component types are added before the
	/// collider.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, float z = 10, params Type[] components)
	{
		GameObject g = Make(name, parent, x, y, z, 1.5f, 0.8f, 0.2f, components);
		g.AddComponent<BoxCollider>();
		return g;
	}

	static TextMesh Text(string name, string text, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		// Make adds the MeshRenderer first, then the TextMesh goes on the same object. The text
		// starts as given, and is often empty.
		TextMesh t = Make(name, parent, x, y, z, 1, 1, 1, typeof(MeshRenderer)).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static AudioSource Sound(string name, string clip = null, GameObject parent = null)
	{
		AudioSource a = Make(name, parent).AddComponent<AudioSource>();
		// The clip is a new AudioClip named by the string. Without a name the source has no clip.
		if (clip != null) a.clip = new AudioClip(clip);
		return a;
	}

	/// <summary>
	/// Deactivates the object itself, or the object a component sits on, and returns the argument
	/// unchanged. This lets a creation expression be wrapped in place, as in Off(Make(...)) or
	/// Off(camera). A T that is neither a GameObject nor a Component throws NullReferenceException.
	/// </summary>
	static T Off<T>(T g) where T : Object
	{
		(g as GameObject ?? (g as Component).gameObject).SetActive(false);
		return g;
	}

	/// <summary>
	/// Makes a top-level object at the origin with unit scale and hands it to Host.Prefab,
	/// returning whatever that returns.
	/// </summary>
	static GameObject Prefab(string name, params Type[] components) { return Host.Prefab(Make(name, null, 0, 0, 0, 1, 1, 1, components)); }

	/// <summary>Cars with a mount point, guns, gadgets, table cells, bullets, level parts, zombies' blood, smoke and explosion.</summary>
	static void Prefabs()
	{
		// Each car template carries a ZombieRunnerCar whose mountPoint is a child one unit above
		// the car's origin.
		foreach (string car in new[] { "Taxi", "Dodge", "Van", "MiniCooper", "Bus", "Tank" })
		{
			GameObject g = Make(car, null, 0, 0, 0, 1, 1, 1, typeof(MeshRenderer));
			g.AddComponent<ZombieRunnerCar>().mountPoint = Make("MountPoint", g, 0, 1, 0).transform;
			Host.Prefab(g);
		}
		// These templates are bare objects with a renderer. The order of the steps matters: Blood
		// is made here, and the bullet loop below reads Host.prefabs["Blood"].
		foreach (string asset in new[] { "GatlingGun", "FireBall", "LanzaLlamas", "PlasmaGun", "RailGun", "RayoLaser", "Explode", "Shield", "Blood", "Smoke", "Explosion" })
			Prefab(asset, typeof(MeshRenderer));
		foreach (string bullet in new[] { "Bullet", "Bullet_Fireball", "Bullet_Plasma", "Bullet_Rail" })
		{
			// Bullets are 0.3-unit boxes with a Rigidbody. Each gets the Blood template and a
			// destruct_time of 2.
			GameObject g = Make(bullet, null, 0, 0, 0, 0.3f, 0.3f, 0.3f, typeof(BoxCollider), typeof(Rigidbody));
			Bullet b = g.AddComponent<Bullet>();
			b.blood = Host.prefabs["Blood"];
			b.destruct_time = 2;
			// The object that Host.Prefab returns is stored back under the bullet's name, and that
			// is the object MainScene gives to the guns and to PlayerCar.
			Host.prefabs[bullet] = Host.Prefab(g);
		}
		foreach (string part in new[] { "LevelPart1", "LevelPart2" })
		{
			GameObject g = Make(part);
			// Each level part has an insPoint child 100 units along z. MainScene gives its
			// top-level insMain object the same offset.
			Make("insPoint", g, 0, 0, 100);
			Host.Prefab(g);
		}

		// Both cell templates below reference these same two Material objects.
		Material transparent = new Material { name = "transparent" }, highlight = new Material { name = "highlight" };
		GameObject shopCell = Make("ShopCell");
		TableItem item = shopCell.AddComponent<TableItem>();
		// The cell background is a 5 by 0.9 box with a collider, a renderer and a Scroller. The
		// TableItemBG on it points back at the cell's TableItem, so the item and its background
		// reference each other.
		item.highlightPlane = Make("CellBG", shopCell, 0, 0, 0, 5, 0.9f, 0.2f, typeof(BoxCollider), typeof(MeshRenderer)).AddComponent<Scroller>();
		item.highlightPlane.gameObject.AddComponent<TableItemBG>().tableItem = item;
		item.transparentMaterial = transparent;
		item.highlightMaterial = highlight;
		// The name text sits at x -1 and the cost text at x 1.5, both 0.5 less in z than the cell.
		item.textoNombre = Text("CellName", "", shopCell, -1, 0, -0.5f);
		item.textoCosto = Text("CellCost", "", shopCell, 1.5f, 0, -0.5f);
		Host.Prefab(shopCell);

		// The garage cell repeats the shop cell's layout with TableItemInventory and
		// TableItemInventoryBG, and it shows a count instead of a cost.
		GameObject garageCell = Make("GarageCell");
		TableItemInventory own = garageCell.AddComponent<TableItemInventory>();
		own.highlightPlane = Make("CellBG", garageCell, 0, 0, 0, 5, 0.9f, 0.2f, typeof(BoxCollider), typeof(MeshRenderer)).AddComponent<Scroller>();
		own.highlightPlane.gameObject.AddComponent<TableItemInventoryBG>().tableItem = own;
		own.transparentMaterial = transparent;
		own.highlightMaterial = highlight;
		own.textoNombre = Text("CellName", "", garageCell, -1, 0, -0.5f);
		own.textoCount = Text("CellCount", "", garageCell, 1.5f, 0, -0.5f);
		Host.Prefab(garageCell);
	}

	/// <summary>The menu at x 0, the garage at x 20 and the shop at x 40, all seen by the main camera.</summary>
	static void MainMenu()
	{
		// The main camera is tagged MainCamera so that Camera.main finds it. The filter camera
		// stays active, while the table and preview cameras start deactivated.
		GameObject main = Make("Main Camera", null, 0, 0, 0, 1, 1, 1, typeof(Camera), typeof(CameraScript));
		main.tag = "MainCamera";
		Camera mainCamera = main.GetComponent<Camera>(), filterCamera = Make("Filter Camera").AddComponent<Camera>();
		Camera tableCamera = Off(Make("Table Camera").AddComponent<Camera>()), previewCamera = Off(Make("Preview Camera").AddComponent<Camera>());
		Preferences prefs = Make("Preferences").AddComponent<Preferences>();
		AudioSource button = Sound("ButtonSound", "button");

		// One Previewer at x 60, with its text 2 units below it, is shared by both controllers and
		// both tables.
		Previewer previewer = Make("Previewer", null, 60, 0, 10).AddComponent<Previewer>();
		previewer.textPreview = Text("PreviewText", "", null, 60, -2, 10);

		// The shop.
		ShopController shop = Make("ShopController").AddComponent<ShopController>();
		// The shop is laid out around x 40: its table at 37, the money text and buy button at 44,
		// and the category buttons at 43, 45 and 47 on y 3.5.
		shop.mainCamera = mainCamera; shop.filterCamera = filterCamera; shop.tableCamera = tableCamera; shop.previewCamera = previewCamera;
		shop.previewer = previewer;
		// A 4 by 3 box collider at x 44 is given to the shop as its previewerTouchTarget.
		shop.previewerTouchTarget = Make("ShopPreviewArea", null, 44, 0.5f, 10, 4, 3, 0.2f, typeof(BoxCollider)).GetComponent<Collider>();
		TablaShop tablaShop = Make("TablaShop", null, 37, 3, 10).AddComponent<TablaShop>();
		tablaShop.cellTemplate = Host.prefabs["ShopCell"];
		// The table and its Scrollable background are separate objects at the same spot, 37, 3,
		// 10.
		tablaShop.fondo = Make("ShopTable", null, 37, 3, 10).AddComponent<Scrollable>();
		tablaShop.previewer = previewer;
		tablaShop.moneyTextMesh = Text("Money", "", null, 44, 4.5f, 10);
		tablaShop.buttonSound = button;
		tablaShop.purchaseSound = Sound("PurchaseSound", "purchase");
		tablaShop.notEnoughMoneySound = Sound("NotEnoughMoneySound", "not enough money");
		Button("CarsButton", null, 43, 3.5f).AddComponent<CarsButton>().tablaShop = tablaShop;
		Button("GunsButton", null, 45, 3.5f).AddComponent<GunsButton>().tablaShop = tablaShop;
		Button("GadgetsButton", null, 47, 3.5f).AddComponent<GadgetsButton>().tablaShop = tablaShop;
		Button("BuyButton", null, 44, -2.5f).AddComponent<BuyButton>().tablaShop = tablaShop;
		// The coin buttons stand at x 33, 35 and 37 (33 + 2 * i) with amounts 100, 200 and 300.
		// SpendCoins at x 39 is marked as a purchase of 500.
		int[] amounts = { 100, 200, 300 };
		for (int i = 0; i < 3; i++)
		{
			GameObject coins = Button("Coins" + amounts[i], null, 33 + 2 * i, -4.5f, 10, typeof(Scroller));
			coins.AddComponent<CurrencyMovement>().amount = amounts[i];
		}
		CurrencyMovement spend = Button("SpendCoins", null, 39, -4.5f, 10, typeof(Scroller)).AddComponent<CurrencyMovement>();
		spend.isPurchase = true;
		spend.amount = 500;

		// The garage.
		GarageController garage = Make("GarageController").AddComponent<GarageController>();
		// The garage is wired like the shop, 20 units to the left: its table at 17, its preview
		// area at 24, and its category buttons at 23, 25 and 27.
		garage.mainCamera = mainCamera; garage.filterCamera = filterCamera; garage.tableCamera = tableCamera; garage.previewCamera = previewCamera;
		garage.previewer = previewer;
		garage.previewerTouchTarget = Make("GaragePreviewArea", null, 24, 0.5f, 10, 4, 3, 0.2f, typeof(BoxCollider)).GetComponent<Collider>();
		TablaInventory tablaInventory = Make("TablaInventory", null, 17, 3, 10).AddComponent<TablaInventory>();
		tablaInventory.cellTemplate = Host.prefabs["GarageCell"];
		tablaInventory.fondo = Make("GarageTable", null, 17, 3, 10).AddComponent<Scrollable>();
		tablaInventory.previewer = previewer;
		tablaInventory.replacePartSound = Sound("ReplacePartSound", "replace part");
		garage.tablaInventory = tablaInventory;
		Button("GarageCarsButton", null, 23, 3.5f).AddComponent<GarageCarsButton>().tablaInventory = tablaInventory;
		Button("GarageGunsButton", null, 25, 3.5f).AddComponent<GarageGunsButton>().tablaInventory = tablaInventory;
		Button("GarageGadgetButton", null, 27, 3.5f).AddComponent<GarageGadgetButton>().tablaInventory = tablaInventory;
		// ButtonZombieShop holds both controllers, the garage's and the shop's.
		ButtonZombieShop toShop = Button("ButtonZombieShop", null, 24, -2.5f).AddComponent<ButtonZombieShop>();
		toShop.garageController = garage;
		toShop.shopController = shop;

		// There are two back buttons, one under the garage at x 27 and one under the shop at x 47.
		// Each holds both cameras and both controllers.
		foreach (float x in new[] { 27f, 47f })
		{
			BackButton back = Button("BackButton", null, x, -4.5f).AddComponent<BackButton>();
			back.mainCamera = mainCamera; back.filterCamera = filterCamera; back.garageController = garage; back.shopController = shop;
		}

		// The menu itself.
		ShopButton shopButton = Button("ShopButton", null, -4, 0).AddComponent<ShopButton>();
		shopButton.shopController = shop;
		shopButton.botonSound = button;
		Button("TakeARide", null, 0, 0).AddComponent<TakeARide>();
		Button("FacebookIcon", null, 6, -3).AddComponent<FacebookIcon>();
		Button("Logo", null, 0, 3).AddComponent<EasterEgg>();
		// The toggle's ON and OFF texts and rectangles are children 0.3 to its left and right. The
		// rectangles sit at z -0.5 and the texts at z -1.
		GameObject toggle = Button("SoundToggle", null, 4, 0);
		SoundToggle sound = toggle.AddComponent<SoundToggle>();
		sound.prefs = prefs;
		sound.textMeshOn = Text("SoundOn", "ON", toggle, -0.3f, 0, -1);
		sound.textMeshOff = Text("SoundOff", "OFF", toggle, 0.3f, 0, -1);
		sound.rectOn = Make("SoundOnRect", toggle, -0.3f, 0, -0.5f).AddComponent<MeshRenderer>();
		sound.rectOff = Make("SoundOffRect", toggle, 0.3f, 0, -0.5f).AddComponent<MeshRenderer>();
		sound.materialOn = new Material { name = "on" };
		sound.materialOff = new Material { name = "off" };
	}

	/// <summary>The run: the car, its guns, the camera with the HUD, the game manager, zombies, hordes and obstacles.</summary>
	static void MainScene()
	{
		// The camera starts 5 up and 16 behind the car, the same values as the camH and camB that
		// CameraFollow is given below.
		GameObject car = Make("PlayerCar", null, 0, 0, 0, 1, 1, 1, typeof(BoxCollider), typeof(Rigidbody));
		GameObject main = Make("Main Camera", null, 0, 5, -16, 1, 1, 1, typeof(Camera), typeof(CameraScript));
		main.tag = "MainCamera";
		GameObject manager = Make("Game Manager");
		// ParticleBoost is a child one unit behind the car.
		Make("ParticleBoost", car, 0, 0, -1, 1, 1, 1, typeof(ParticleSystem));

		// The car.
		PlayerCar player = car.AddComponent<PlayerCar>();
		// PlayerCar starts disabled, and this method never enables it.
		player.enabled = false;
		// Wheel places each WheelCollider at x ±0.5 and z ±0.4, 0.4 below the car's origin.
		player.FrontLeftWheel = Wheel("FrontLeftWheel", car, -0.5f, 0.4f);
		player.FrontRightWheel = Wheel("FrontRightWheel", car, 0.5f, 0.4f);
		player.BackLeftWheel = Wheel("BackLeftWheel", car, -0.5f, -0.4f);
		player.BackRightWheel = Wheel("BackRightWheel", car, 0.5f, -0.4f);
		player.steerAngle = 10;
		player.maxRotation = 10;
		player.recoverTime = 30;
		player.camera = main;
		player.gameManager = manager;
		player.bullet = Host.prefabs["Bullet"];
		player.blood = Host.prefabs["Blood"];
		player.explosion = Host.prefabs["Explosion"];
		player.humo = Host.prefabs["Smoke"];
		// sound1 is the object of an AudioSource child that has no clip. The three AudioClips
		// carry only a name.
		player.sound1 = Sound("CarSound", null, car).gameObject;
		player.crash = new AudioClip("crash");
		player.sound = new AudioClip("hit");
		player.shot = new AudioClip("shot");
		// The saw is 0.6 ahead of the car. The screen blood and damage overlays are children of
		// the camera, one unit in front of it.
		player.saw = Make("Saw", car, 0, 0, 0.6f, 1, 1, 1, typeof(MeshRenderer));
		player.screenBlood = Make("ScreenBlood", main, 0, 0, 1, 1, 1, 1, typeof(MeshRenderer));
		player.damageScreen = Make("DamageScreen", main, 0, 0, 1, 1, 1, 1, typeof(MeshRenderer));
		Trigger trigger = car.AddComponent<Trigger>();
		// Trigger's meshes object has one clip, Jump, which AddClip also makes its default clip.
		trigger.meshes = Make("CarMeshes", car, 0, 0, 0, 1, 1, 1, typeof(Animation));
		trigger.meshes.animation.AddClip(new AnimationClip { name = "Jump" }, "Jump");
		car.AddComponent<MoveCam>();
		// LevelGeneration gets the two level-part templates in this order. mainPart and insMain
		// are top-level objects, and insMain is 100 along z like each part's insPoint.
		car.AddComponent<LevelGeneration>().lvlParts = new[] { Host.prefabs["LevelPart1"], Host.prefabs["LevelPart2"] };
		Make("mainPart");
		Make("insMain", null, 0, 0, 100);

		// The hordes: the one of the opening, the one that follows the car, the one that catches it.
		GameObject introHorde = Make("Horda_Intro", null, 0, 6.5f, -60);
		GameObject horda = Off(Make("Horda", car, 0, 0, -3));
		HordaController hordaController = horda.AddComponent<HordaController>();
		hordaController.zombiesHorda = new[] { Off(Zombies("HORDAF", horda)), Off(Zombies("HORDAN", horda)) };
		player.horda = horda;
		GameObject hordaGO = Off(Make("HordaGO", null, 0, 0, -5));
		HordaControllerGO caught = hordaGO.AddComponent<HordaControllerGO>();
		caught.zombiesHorda = new[] { Zombies("GOZombie", hordaGO) };
		caught.car = car;
		player.hordaGO = hordaGO;

		// Bodies and shields; GameManager shows the current one.
		GameManager gm = manager.AddComponent<GameManager>();
		gm.car = car;
		gm.turnaroundCount = 3;
		gm.coins = new AudioClip("coins");
		// The bodies follow this names order, with Dodge first, not the order of the car
		// templates. Each body starts inactive under the car and holds an active shield child. The
		// gm fields are then filled by index, from 0 for Dodge to 5 for Tank.
		GameObject[] bodies = new GameObject[6], shields = new GameObject[6];
		string[] names = { "Dodge", "Taxi", "Van", "MiniCooper", "Bus", "Tank" };
		for (int i = 0; i < 6; i++)
		{
			bodies[i] = Off(Make("Body" + names[i], car));
			shields[i] = Make("Shield" + names[i], bodies[i], 0, 0, 0, 1, 1, 1, typeof(MeshRenderer));
		}
		gm.dodge = bodies[0]; gm.taxi = bodies[1]; gm.van = bodies[2]; gm.mini = bodies[3]; gm.bus = bodies[4]; gm.tank = bodies[5];
		gm.shieldDodge = shields[0]; gm.shieldTaxi = shields[1]; gm.shieldVan = shields[2]; gm.shieldMini = shields[3]; gm.shieldBus = shields[4]; gm.shieldTanque = shields[5];

		// The guns on the car's mount, each with its hole; the gun button fires the current one.
		GameObject mount = Make("Taxi_Armas", car, 0, 0.5f, 0);
		gm.guns = mount;
		GameObject gunButton = Button("GunButton", main, 6, -3.5f, 5);
		Guns guns = gunButton.AddComponent<Guns>();
		string[] gunNames = { "Gun_Gatling", "Gun_FireBall", "Gun_LanzaLlamas", "Gun_Plasma", "Gun_Rail", "Gun_Laser" };
		// Holes 2 and 3 sit 1.5 left and right of centre and the rest sit on it, all 1.2 ahead of
		// the mount.
		float[] holeX = { 0, -1.5f, 1.5f, 0, 0, 0 };
		guns.guns = new GameObject[6];
		guns.gunHoles = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Every gun starts inactive, and guns[i] and gunHoles[i] share an index.
			guns.guns[i] = Off(Make(gunNames[i], mount));
			guns.gunHoles[i] = Make("GunHole" + (i + 1), mount, holeX[i], 0, 1.2f);
		}
		// Flames go under guns[2] (Gun_LanzaLlamas) and PlasmaCharge under guns[3] (Gun_Plasma).
		Make("Flames", guns.guns[2], 0, 0, 0, 1, 1, 1, typeof(ParticleSystem));
		Make("PlasmaCharge", guns.guns[3], 0, 0, 0, 1, 1, 1, typeof(ParticleSystem));
		// Bullet templates are matched to guns by index: Gatling, LanzaLlamas and Laser use the
		// plain Bullet, and the others use their own.
		guns.bullets = new[] { "Bullet", "Bullet_Fireball", "Bullet", "Bullet_Plasma", "Bullet_Rail", "Bullet" }.Select(b => Host.prefabs[b]).ToArray();
		guns.sound = Sound("GunSound", null, mount).gameObject;
		guns.shot = new[] { new AudioClip("gun shot") };
		// The laser object is 20 ahead of the mount with its renderer off.
		guns.laser = Make("Laser", mount, 0, 0, 20, 1, 1, 1, typeof(MeshRenderer));
		guns.laser.renderer.enabled = false;
		gm.gui_shoot = gunButton;
		// The shoot button holds the car and becomes GameManager's gui_special, just as the gun
		// button is its gui_shoot.
		GameObject shoot = Button("ShootButton", main, 3.5f, -3.5f, 5);
		shoot.AddComponent<Shoot>().car = car;
		gm.gui_special = shoot;

		// The camera follows the car and plays the opening; the HUD rides on it.
		CameraFollow follow = main.AddComponent<CameraFollow>();
		follow.carro = car;
		follow.camH = 5;
		follow.camB = 16;
		Cinematic cinematic = main.AddComponent<Cinematic>();
		cinematic.horda = introHorde;
		cinematic.mainHorda = horda;
		// Every HUD element is made at 0, 4, 5 under the camera with a GUI_Car that points at the
		// car. GameManager keeps Score and Distance, which get a GUIText. The two game-over
		// counters get a TextMesh.
		Func<string, GameObject> hud = name => { GameObject g = Make(name, main, 0, 4, 5); g.AddComponent<GUI_Car>().car = car; return g; };
		gm.gui_score = hud("Score"); gm.gui_score.AddComponent<GUIText>();
		gm.gui_distance = hud("Distance"); gm.gui_distance.AddComponent<GUIText>();
		hud("Speed").AddComponent<GUIText>();
		hud("Needle");
		GameObject distanceGO = hud("DistanceGO_m");
		distanceGO.AddComponent<TextMesh>();
		hud("ScoreGO_m").AddComponent<TextMesh>();
		gm.goDistance = distanceGO;
		// ScoreGO_m is looked up by name right after hud made it, while DistanceGO_m is kept from
		// the call itself.
		gm.goScore = GameObject.Find("ScoreGO_m");
		gm.scoreManager = Make("ScoreManager", main, 0, 0, 0, 1, 1, 1, typeof(Score));
		GameObject[] numbers = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// There are three gadget counters at x -7, -5 and -3 on y -2.5, each with its button
			// one unit lower. Counter 2 starts at turnaroundCount, which is 3, and the others
			// start at 0. Each button's gadget_number runs from 1 to 3.
			numbers[i] = Text("Gadget_Number_" + (i + 1), i == 1 ? "" + gm.turnaroundCount : "0", main, -7 + 2 * i, -2.5f, 5).gameObject;
			GUI_Car gadget = Button("Gadget_" + (i + 1), main, -7 + 2 * i, -3.5f, 5).AddComponent<GUI_Car>();
			gadget.car = car;
			gadget.gadget_number = i + 1;
		}
		// This runs after every GUI_Car made so far, the HUD items and the gadget buttons, so each
		// of them gets all three counters. The Dice and Restart GUI_Cars made later do not get
		// them.
		foreach (GUI_Car gadget in Object.FindObjectsOfType(typeof(GUI_Car)))
		{
			gadget.gadget1Num = numbers[0]; gadget.gadget2Num = numbers[1]; gadget.gadget3Num = numbers[2];
		}
		// The two side HUD controllers differ only in dir: false on the left at x -6, and true on
		// the right at x 6.
		Make("HUD_Left", main, -6, 4, 5).AddComponent<GUI_Controller>().dir = false;
		Make("HUD_Right", main, 6, 4, 5).AddComponent<GUI_Controller>().dir = true;
		Make("Selector", main, 0, -4, 5).AddComponent<SelectorPosition>();

		// Pause and its menu.
		Pause pause = Button("PauseButton", main, 7.5f, 4, 5).AddComponent<Pause>();
		pause.gameManager = manager;
		pause.distance = distanceGO;
		pause.pauseMenu = Off(Make("PauseMenu", main));
		// Each pause menu button gets the same three references and the Pause, so one script type
		// serves all three.
		GameObject[] pauseButtons = { Button("Resume", pause.pauseMenu, 0, 1, 5), Button("Garage", pause.pauseMenu, 0, -0.5f, 5), Button("MainMenu", pause.pauseMenu, 0, -2, 5) };
		foreach (GameObject b in pauseButtons)
		{
			GUI_Pause_Button p = b.AddComponent<GUI_Pause_Button>();
			p.resumeButton = pauseButtons[0]; p.garageButton = pauseButtons[1]; p.mainMenuButton = pauseButtons[2];
			p.pause = pause;
		}

		// The end of the run.
		GameObject background = Off(Make("GameOverBackground", main));
		gm.goBackground = background;
		gm.distanceText = Text("GO_Distance", "", background, 0, 1, 5);
		gm.coinsText = Text("GO_Coins", "", background, 0, 0, 5);
		foreach (string name in new[] { "Dice", "Restart" })
		{
			// Dice goes at x -2 and Restart at x 2, both with disabled colliders. GameManager then
			// finds them by name among the background's children.
			GameObject b = Button(name, background, name == "Dice" ? -2 : 2, -3, 5);
			b.AddComponent<GUI_Car>().car = car;
			b.collider.enabled = false;
		}
		gm.goDice = background.transform.Find("Dice").gameObject;
		gm.goRestart = background.transform.Find("Restart").gameObject;

		// What follows the car, the zombies on the road, and what it can run into.
		Make("Shadow").AddComponent<Shadow>();
		// The zombie trigger is a 20-wide trigger box at y 6, z 10.
		GameObject zombieTrigger = Make("TriggerZombies", null, 0, 6, 10, 20, 1, 1, typeof(BoxCollider), typeof(TriggerZombies));
		zombieTrigger.collider.isTrigger = true;
		// The three zombies stand at z 60, 90 and 120 and at x 1.5, -3 and 3. GameManager gets
		// each zombie's Zombie_Behaviour child, not its root.
		gm.zombieFlaco = Zombie("ZombieFlaco", 1.5f, 60);
		gm.zombieGordo = Zombie("ZombieGordo", -3, 90);
		gm.zombieNormal = Zombie("ZombieNormal", 3, 120);
		// TriggerZone places each zone at local z 500. The top-level zones (Boost, T_Cont_Kill,
		// T_Rampa and Freeze) therefore overlap at world z 500. The zones under the obstacles,
		// which stand at z 300, end up at world z 800.
		TriggerZone("Boost", null);
		foreach (string name in new[] { "Container", "Trash" })
		{
			GameObject obstacle = Make(name, null, 0, 0, 300);
			GameObject body = Make(name + "Body", obstacle, 0, 0, 0, 3, 3, 3, typeof(Rigidbody));
			// Through Container, the container's and the trash's trigger zones each hold their
			// obstacle's 3-unit Rigidbody body.
			TriggerZone(name == "Container" ? "T_Cont" : "T_Cont_TrashI", obstacle).AddComponent<Container>().container = body;
		}
		TriggerZone("T_Cont_Kill", null);
		TriggerZone("T_Rampa", null);
		TriggerZone("Freeze", null);
		// A wall 50 long stands at x 10 around z 400. A building stands at x -10, z 200, and its
		// collider is a 4 by 10 by 4 child.
		Make("Pared", null, 10, 0, 400, 1, 5, 50, typeof(BoxCollider));
		Make("BuildingCollider", Make("Building", null, -10, 0, 200), 0, 0, 0, 4, 10, 4, typeof(BoxCollider));
	}

	static WheelCollider Wheel(string name, GameObject car, float x, float z)
	{
		return Make(name, car, x, -0.4f, z, 0.2f, 0.2f, 0.2f).AddComponent<WheelCollider>();
	}

	static GameObject TriggerZone(string name, GameObject parent)
	{
		GameObject g = Make(name, parent, 0, 0, 500, 4, 2, 1, typeof(BoxCollider));
		g.collider.isTrigger = true;
		return g;
	}

	/// <summary>A horde member: an object with its animations, played three times as fast by HordaController.</summary>
	static GameObject Zombies(string name, GameObject parent)
	{
		// Each group object holds only an Animation with a Run clip.
		GameObject g = Make(name, parent);
		g.AddComponent<Animation>().AddClip(new AnimationClip { name = "Run" }, "Run");
		return g;
	}

	/// <summary>A zombie: Zombie_Behaviour (the script, its box and body), its model with animations, and its health bar.</summary>
	static GameObject Zombie(string name, float x, float z)
	{
		// The root stands at x, 0, z. Its Zombie_Behaviour child is a 2 by 2 by 1 box with a
		// Rigidbody and 100 health. The health bar sits 2 above the root, and the model sits 3
		// below it with Walk, Shot and Crash clips and a skinned mesh child. The behaviour child
		// is what gets returned.
		GameObject root = Make(name, null, x, 0, z);
		GameObject behaviour = Make("Zombie_Behaviour", root, 0, 0, 0, 2, 2, 1, typeof(BoxCollider), typeof(Rigidbody));
		Zombie zombie = behaviour.AddComponent<Zombie>();
		zombie.health = 100;
		zombie.blood = Host.prefabs["Blood"];
		zombie.healthBar = Make("HealthBar", root, 0, 2, 0, 1, 1, 1, typeof(MeshRenderer));
		zombie.zombieInstance = Make("ZombieModel", root, 0, -3, 0);
		Animation animation = zombie.zombieInstance.AddComponent<Animation>();
		foreach (string clip in new[] { "Walk", "Shot", "Crash" }) animation.AddClip(new AnimationClip { name = clip }, clip);
		Make("ZombieMesh", zombie.zombieInstance, 0, 0, 0, 1, 1, 1, typeof(SkinnedMeshRenderer));
		return behaviour;
	}

	/// <summary>The tutorial: the character and its orbit camera on a floor before a wall, and the keyboard car.</summary>
	static void Tutorial()
	{
		// The floor's top is at y 0, which is -0.5 plus half its height of 1. That is where a
		// downward CharacterController.Move stops.
		Make("Floor", null, 0, -0.5f, 0, 100, 1, 100, typeof(BoxCollider));
		// The wall is 10 wide and 4 tall at z -1.3, between the character at z 0 and the camera at
		// z -3.
		Make("Wall", null, 0, 1, -1.3f, 10, 4, 0.2f, typeof(BoxCollider));
		// Melisa has a CharacterController and SistemaMovimientosB. Its model child holds eleven
		// clips, each one second long.
		GameObject melisa = Make("Melisa", null, 0, 0, 0, 0.6f, 1, 0.6f, typeof(CharacterController));
		SistemaMovimientosB moves = melisa.AddComponent<SistemaMovimientosB>();
		moves.melisa = Make("MelisaModel", melisa);
		Animation animation = moves.melisa.AddComponent<Animation>();
		foreach (string clip in new[] { "Estatica", "Caminar", "CaminarAgachada", "Agachada", "Saltar", "Hablando", "Correr", "Escuchando", "EmpujandoCaja", "EntrarPaca", "Triste" })
			animation.AddClip(new AnimationClip { name = clip, length = 1 }, clip);
		GameObject camera = Make("Camera", null, 0, 2, -3, 1, 1, 1, typeof(Camera));
		camera.tag = "MainCamera";
		// ControlCamara is given Melisa's transform.
		camera.AddComponent<ControlCamara>().personaje = melisa.transform;

		// The keyboard car stands 20 along x. It has a Rigidbody, no collider besides its wheels,
		// and steerAngle 20, twice PlayerCar's.
		GameObject car = Make("CarV2", null, 20, 0, 0, 1, 1, 1, typeof(Rigidbody));
		PlayerCar_v2 keyboardCar = car.AddComponent<PlayerCar_v2>();
		keyboardCar.FrontLeftWheel = Wheel("FrontLeftWheel", car, -0.5f, 0.4f);
		keyboardCar.FrontRightWheel = Wheel("FrontRightWheel", car, 0.5f, 0.4f);
		keyboardCar.BackLeftWheel = Wheel("BackLeftWheel", car, -0.5f, -0.4f);
		keyboardCar.BackRightWheel = Wheel("BackRightWheel", car, 0.5f, -0.4f);
		keyboardCar.steerAngle = 20;
	}
}
