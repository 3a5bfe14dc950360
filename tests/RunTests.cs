/*
 * Exercises a whole run of the game scene through the Example and Play helpers: each test starts a
 * run, advances frames, simulates taps, keys, tilt and contacts, then asserts on scene objects,
 * component fields and saved prefs. Order inside each test matters, because later assertions read
 * state left by earlier frames, taps and hits. Play.Run takes the vehicle, gun and gadget counts
 * for the run it starts. Spawning and destruction are observed by counting objects by name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The run: opening, set-up, driving, road, shooting, zombies, gadgets, hits and the end, pause.</summary>
public class RunTests
{
	/// <summary>
	/// Matches exact names, so clones need the "(Clone)" suffix; tests rely on destroyed objects no
	/// longer being counted.
	/// </summary>
	static int Count(string name) { return Host.Objects.Count(g => g.name == name); }
	static PlayerCar Car { get { return Play.Get<PlayerCar>("PlayerCar"); } }
	static GameManager Manager { get { return Play.Get<GameManager>("Game Manager"); } }
	/// <summary>
	/// Zombie behaviour sits on a child named Zombie_Behaviour under each zombie root.
	/// </summary>
	static Zombie ZombieAt(string root) { return Play.Get<Zombie>(root + "/Zombie_Behaviour"); }
	/// <summary>
	/// Reports a contact starting; Example.Contact with false, used for the ramp, reports it
	/// ending.
	/// </summary>
	static void Hit(string a, string b) { Example.Contact(a, b, true); }

	[Fact]
	public void TheOpeningFadesInMovesTheIntroHordeTiltsTheCameraThenHandsOverTheCar()
	{
		Example.Start("MainScene_Last");
		// After two frames the fade is opaque and both the car and Horda are still off.
		Example.Frames(2);
		Assert.Equal(1f, iTween.cameraFade.renderer.material.color.a);
		Assert.False(Car.enabled);
		Assert.False(Play.Obj("Horda").activeSelf);
		// By now Horda_Intro is past z -60 and the fade is clear, but the car stays disabled until
		// the intro horde is destroyed.
		Example.Frames(100);
		Assert.True(Play.Obj("Horda_Intro").transform.position.z < -60);
		Assert.Equal(0f, iTween.cameraFade.renderer.material.color.a);
		Assert.False(Car.enabled);
		Example.Frames(40);
		Assert.Equal(0, Count("Horda_Intro"));
		Assert.True(Car.enabled);
		Assert.True(Play.Obj("Horda").activeSelf);
		Example.Frames(20);
		// The camera tilt settles at 12.5 degrees on x, compared to one decimal place.
		Assert.Equal(12.5f, Play.Obj("Main Camera").transform.eulerAngles.x, 1);
	}

	[Fact]
	public void TheRunShowsTheCurrentCarItsShieldAndGunMountTheGadgetCountsAndTheCurrentWeapon()
	{
		// Gadget labels show explode 2, a default of 3 for the second gadget, and shield 1.
		Play.Run(vehicle: 2, gun: 1, explode: 2, shield: 1);
		Assert.True(Play.Obj("BodyVan").activeSelf);
		Assert.False(Play.Obj("BodyTaxi").activeSelf);
		Assert.Same(Play.Obj("ShieldVan"), Car.shield);
		Assert.Equal(new Vector3(0, 1.1f, 0.6f), Play.Obj("Taxi_Armas").transform.localPosition);
		Assert.Equal(new[] { "2" }, Play.Texts("Gadget_Number_1"));
		Assert.Equal(new[] { "3" }, Play.Texts("Gadget_Number_2"));
		Assert.Equal(new[] { "1" }, Play.Texts("Gadget_Number_3"));
		Assert.True(Play.Obj("Gun_FireBall").activeSelf);
		Assert.False(Play.Obj("Gun_Gatling").activeSelf);
	}

	[Fact]
	public void InventoryKeepsOwnedAndCurrentIndicesAndSynchronizeSavesThem()
	{
		// A fresh inventory owns only vehicle 0, the Taxi, with GatlingGun current.
		Host.Reset();
		Inventory inventory = Play.Inventory;
		Assert.Equal(new object[] { 0 }, inventory.GetOwnedVehicles().ToArray());
		Assert.Equal("Taxi", inventory.GetCurrentVehicleData()["prefabName"]);
		Assert.Equal("GatlingGun", inventory.GetCurrentWeaponData()["prefabName"]);
		inventory.AddVehicle(3);
		// The repeated add leaves one entry, so owned lists hold no duplicates.
		inventory.AddVehicle(3);
		Assert.Equal(new object[] { 0, 3 }, inventory.GetOwnedVehicles().ToArray());
		// Index 1 picks the second owned entry: vehicle 3 gives MiniCooper, and below weapon 5
		// gives RayoLaser.
		inventory.SetCurrentVehicle(1);
		Assert.Equal("MiniCooper", inventory.GetCurrentVehicleData()["prefabName"]);
		inventory.AddWeapon(5);
		inventory.SetCurrentWeapon(1);
		Assert.Equal("RayoLaser", inventory.GetCurrentWeaponData()["prefabName"]);
		inventory.addGadget(1);
		inventory.addGadget(1);
		// Two adds and one use leave a count of 1.
		inventory.useGadget(1);
		Assert.Equal(1, inventory.GetGadgetCount(1));
		inventory.AddMoney(300);
		// 300 added minus 100 discounted reads back from PlayerPrefs as 200.
		inventory.DiscountMoney(100);
		Assert.Equal(200, PlayerPrefs.GetInt("monedas"));
		// Deleting the file first ensures the lines read back were written by Synchronize.
		File.Delete("PlayerPrefs.txt");
		inventory.Synchronize();
		string[] saved = File.ReadAllLines("PlayerPrefs.txt");
		Assert.Contains("monedas=200", saved);
		Assert.Contains("ownedVehicles=0,3", saved);
		Assert.Contains("currentWeapon=1", saved);
	}

	[Fact]
	public void TheCarDrivesByTiltWithinItsSpeedCapAndTheCameraAndHudFollow()
	{
		Play.Run();
		Example.Speed(20);
		// After 50 frames at speed 20 and tilt 0.3, the back wheels drive at 250 torque and the
		// front wheels steer 6 degrees.
		Example.Run("tilt 0.3");
		Example.Frames(50);
		Assert.Equal(250f, Play.Get<WheelCollider>("BackLeftWheel").motorTorque);
		Assert.Equal(6f, Play.Get<WheelCollider>("FrontLeftWheel").steerAngle, 3);
		float z = Play.Obj("PlayerCar").transform.position.z;
		// Camera, shadow and zombie trigger track the car's z: 16 behind, level, and 10 ahead.
		Assert.Equal(z - 16, Play.Obj("Main Camera").transform.position.z, 3);
		Assert.Equal(z, Play.Obj("Shadow").transform.position.z, 3);
		Assert.Equal(z + 10, Play.Obj("TriggerZombies").transform.position.z, 3);
		Assert.Equal("Speed: 20", Play.Get<GUIText>("Speed").text);
		Assert.Equal(new[] { "2 M" }, Play.Texts("DistanceGO_m"));
		Assert.Equal(50f, Play.Obj("Needle").transform.localEulerAngles.y, 2);
		Assert.Equal(-8.333f, Play.Obj("HUD_Left").transform.localPosition.x, 2);
		Assert.Equal(-2.333f, Play.Obj("Selector").transform.position.x, 2);
		// At 35, the cap seen later as slowSpeed, torque drops to 0 within one frame.
		Example.Speed(35);
		Example.Frames(1);
		Assert.Equal(0f, Play.Get<WheelCollider>("BackLeftWheel").motorTorque);
	}

	[Fact]
	public void TheRoadGrowsAsTheCarPassesEachPointAndTheHordeAppearsAfterTheSecondAndThirdParts()
	{
		Play.Run();
		Example.Speed(50);
		Example.Frames(10);
		// Both road part names are summed because either prefab may be spawned.
		Assert.Equal(1, Count("LevelPart1(Clone)") + Count("LevelPart2(Clone)"));
		Example.Frames(100);
		// After the second part only HORDAF is active; another 100 frames passes the third,
		// turning on HORDAN and adding a second road clone.
		Assert.True(Play.Obj("Horda/HORDAF").activeSelf);
		Assert.False(Play.Obj("Horda/HORDAN").activeSelf);
		Example.Frames(100);
		Assert.True(Play.Obj("Horda/HORDAN").activeSelf);
		Assert.Equal(2, Count("LevelPart1(Clone)") + Count("LevelPart2(Clone)"));
	}

	[Fact]
	public void TheGunButtonFiresAGatlingBurstTheShootButtonAndSpaceFireTwinShotsAndBulletsGo()
	{
		Play.Run();
		Example.Tap("GunButton");
		// One GunButton tap yields a Gatling burst of 7 bullets within 20 frames.
		Example.Frames(20);
		Assert.Equal(7, Count("Bullet(Clone)"));
		Example.Tap("ShootButton");
		Example.Key("Space", 1);
		// The ShootButton tap and one frame of Space add 4 more, for 11.
		Assert.Equal(11, Count("Bullet(Clone)"));
		// A bullet touching a zombie is destroyed and leaves one Blood clone; the rest expire by
		// themselves within 110 frames.
		Hit("Bullet(Clone)", "ZombieFlaco/Zombie_Behaviour");
		Example.Frames(1);
		Assert.Equal(10, Count("Bullet(Clone)"));
		Assert.Equal(1, Count("Blood(Clone)"));
		Example.Frames(110);
		Assert.Equal(0, Count("Bullet(Clone)"));
	}

	[Fact]
	public void EachWeaponFiresItsOwnWayAndTheFlamethrowerBurnsFromItsOwnHole()
	{
		Play.Run(gun: 1);
		Example.Tap("GunButton");
		Example.Tap("GunButton");
		Assert.Equal(3, Count("Bullet_Fireball(Clone)"));

		Play.Run(gun: 2);
		Example.Tap("GunButton");
		// The flamethrower kills ZombieFlaco within 100 frames for a score of 10 and stops
		// emitting 200 frames later.
		Assert.True(Play.Get<ParticleSystem>("Flames").enableEmission);
		Example.Frames(100);
		Assert.Equal(0, Count("ZombieFlaco"));
		Assert.Equal(10, Manager.score);
		Example.Frames(200);
		Assert.False(Play.Get<ParticleSystem>("Flames").enableEmission);

		Play.Run(gun: 3);
		// Dragging charges the plasma shot, whose z scale grows past 0.35.
		Example.Drag("GunButton", 0);
		Assert.True(Play.Obj("Bullet_Plasma(Clone)").transform.localScale.z > 0.35f);

		Play.Run(gun: 4);
		Example.Tap("GunButton");
		Assert.Equal(3.3f, Play.Obj("Bullet_Rail(Clone)").transform.localScale.z, 3);

		Play.Run(gun: 5);
		Example.Tap("GunButton");
		// The laser kills ZombieFlaco within 150 frames and is hidden 250 frames later.
		Assert.True(Play.Obj("Laser").renderer.enabled);
		Example.Frames(150);
		Assert.Equal(0, Count("ZombieFlaco"));
		Example.Frames(250);
		Assert.False(Play.Obj("Laser").renderer.enabled);
	}

	[Fact]
	public void ZombiesChaseLoseHealthPerBulletKindDieWithinEachRangeTurnAndAreThrownByTheCar()
	{
		Play.Run();
		Zombie zombie = ZombieAt("ZombieFlaco");
		float before = zombie.transform.position.z;
		Example.Frames(5);
		Assert.True(zombie.transform.position.z < before);
		// Running health after plain, fireball, plasma and rail hits: the last three take 8, 10
		// and 15.
		int[] health = { 95, 87, 77, 62 };
		string[] bullets = { "Bullet", "Bullet_Fireball", "Bullet_Plasma", "Bullet_Rail" };
		for (int i = 0; i < 4; i++)
		{
			// Each bullet is instantiated from its prefab so the contact has a live clone.
			Object.Instantiate(Host.prefabs[bullets[i]]);
			Hit(bullets[i] + "(Clone)", "ZombieFlaco/Zombie_Behaviour");
			Assert.Equal(health[i], zombie.health);
		}

		// Within two frames laser_beam removes ZombieFlaco and adds 10 to the score text, while
		// flame_ray leaves ZombieGordo alive.
		ZombieAt("ZombieGordo").flame_ray = true;
		zombie.laser_beam = true;
		Example.Frames(2);
		Assert.Equal(0, Count("ZombieFlaco"));
		Assert.Equal(1, Count("ZombieGordo"));
		Assert.Equal(new[] { "10" }, Play.Texts("ScoreGO_m"));

		Zombie normal = ZombieAt("ZombieNormal");
		// With turnaroundActive, a zombie reaching TriggerZombies turns its zombieInstance to 180
		// degrees.
		Manager.turnaroundActive = true;
		Example.Frames(1);
		Hit("ZombieNormal/Zombie_Behaviour", "TriggerZombies");
		Assert.Equal(180f, normal.zombieInstance.transform.eulerAngles.y, 1);

		// A car hit throws the zombie upward and sets healthOff.
		Hit("PlayerCar", "ZombieNormal/Zombie_Behaviour");
		Assert.True(normal.rigidbody.velocity.y > 0);
		Assert.True(normal.healthOff);
	}

	[Fact]
	public void GadgetsWorkOneAtATimeCountDownChargeTheInventoryAndEndEvenAfterANamedZombieDied()
	{
		Play.Run(explode: 2, shield: 1);
		// ZombieFlaco dies first so the gadgets must still end after it is gone.
		ZombieAt("ZombieFlaco").laser_beam = true;
		Example.Frames(2);
		Assert.Equal(0, Count("ZombieFlaco"));
		Example.Tap("Gadget_1");
		// Starting explode decrements both label and inventory and shows Saw; meanwhile the shield
		// tap is ignored and keeps its count.
		Assert.True(Manager.explodeActive);
		Assert.Equal(new[] { "1" }, Play.Texts("Gadget_Number_1"));
		Assert.Equal(1, Play.Inventory.GetGadgetCount((int)Gadgets.EXPLODE));
		Assert.True(Play.Obj("Saw").renderer.enabled);
		Example.Tap("Gadget_3");
		Assert.False(Manager.shieldActive);
		Assert.Equal(new[] { "1" }, Play.Texts("Gadget_Number_3"));
		Example.Frames(300);
		Assert.False(Manager.explodeActive);

		Example.Tap("Gadget_3");
		// Once explode has ended, the shield sets gadget_shield and shows ShieldTaxi; turnaround
		// is refused while it runs.
		Assert.True(Car.gadget_shield);
		Assert.Equal(new[] { "0" }, Play.Texts("Gadget_Number_3"));
		Assert.Equal(0, Play.Inventory.GetGadgetCount((int)Gadgets.SHIELD));
		Assert.True(Play.Obj("ShieldTaxi").renderer.enabled);
		Example.Tap("Gadget_2");
		Assert.False(Manager.turnaroundActive);
		Example.Frames(500);
		Assert.False(Manager.shieldActive);

		Example.Tap("Gadget_2");
		// Once free, turnaround starts, its count drops from 3 to 2, and it ends within 400
		// frames.
		Assert.True(Manager.turnaroundActive);
		Assert.Equal(new[] { "2" }, Play.Texts("Gadget_Number_2"));
		Example.Frames(400);
		Assert.False(Manager.turnaroundActive);
	}

	[Fact]
	public void AHitSlowsTheCarAndACrashAtLowSpeedEndsTheRunWithTheScoreBanked()
	{
		Play.Run();
		Example.Speed(30);
		Vector3 horde = Play.Obj("Horda").transform.position;
		Hit("PlayerCar", "ZombieGordo/Zombie_Behaviour");
		// At speed 30 a zombie hit sets slowSpeed to 27, pushes Horda 0.5 forward and flashes
		// DamageScreen at alpha 0.25.
		Assert.Equal(27f, Car.slowSpeed);
		Assert.Equal(horde.z + 0.5f, Play.Obj("Horda").transform.position.z, 3);
		Assert.Equal(0.25f, Play.Obj("DamageScreen").renderer.material.color.a);
		Example.Frames(20);
		// Within 20 frames the camera distance camB closes below 16.
		Assert.True(Play.Get<CameraFollow>("Main Camera").camB < 16);

		Example.Frames(40);
		ZombieAt("ZombieFlaco").laser_beam = true;
		Example.Speed(20);
		// A container hit at speed 20 is a crash: blood shows, the container is launched, and the
		// run ends with one explosion.
		Hit("PlayerCar", "T_Cont");
		Assert.True(Play.Obj("ScreenBlood").renderer.enabled);
		Assert.Equal(700000 * Time.fixedDeltaTime, Play.Obj("ContainerBody").rigidbody.velocity.z, 1);
		Assert.True(Manager.gameOver);
		Assert.Equal(1, Count("Explosion(Clone)"));
		File.Delete("PlayerPrefs.txt");
		// After 101 frames the game-over screen shows $10, enables Dice, disables GunButton and
		// banks 10 money to the prefs file.
		Example.Frames(101);
		Assert.True(Play.Obj("GameOverBackground").activeSelf);
		Assert.Equal(new[] { "$10" }, Play.Texts("GO_Coins"));
		Assert.True(Play.Obj("Dice").collider.enabled);
		Assert.False(Play.Obj("GunButton").collider.enabled);
		Assert.Equal(10, Play.Inventory.GetMoney());
		Assert.Contains("monedas=10", File.ReadAllLines("PlayerPrefs.txt"));
		Assert.True(Play.Obj("HordaGO").activeSelf);
	}

	[Fact]
	public void BoostShieldRecoveryRampsAndTheKillTriggerFollowTheirRules()
	{
		Play.Run();
		Example.Speed(30);
		Hit("PlayerCar", "ZombieGordo/Zombie_Behaviour");
		Example.Frames(1);
		// The hit cuts torque to 0; after 300 frames the slowdown ends with slowSpeed back at 35.
		Assert.Equal(0f, Play.Get<WheelCollider>("BackLeftWheel").motorTorque);
		Example.Frames(300);
		Assert.False(Car.slowedDown);
		Assert.Equal(35f, Car.slowSpeed);

		// Boost restores 250 torque, starts its particles and is consumed; while boosted, zombie
		// and container hits leave slowSpeed at 35.
		Hit("PlayerCar", "Boost");
		Example.Frames(1);
		Assert.Equal(250f, Play.Get<WheelCollider>("BackLeftWheel").motorTorque);
		Assert.True(Play.Get<ParticleSystem>("ParticleBoost").enableEmission);
		Assert.Equal(0, Count("Boost"));
		Hit("PlayerCar", "ZombieNormal/Zombie_Behaviour");
		Hit("PlayerCar", "T_Cont");
		Assert.Equal(35f, Car.slowSpeed);
		Example.Frames(200);
		Assert.False(Play.Get<ParticleSystem>("ParticleBoost").enableEmission);
		Assert.Equal(10f, Car.maxRotation);

		Car.gadget_shield = true;
		Example.Speed(20);
		// With gadget_shield set, this hit ends the run without slowing the car or spawning an
		// explosion.
		Hit("PlayerCar", "ZombieFlaco/Zombie_Behaviour");
		Assert.Equal(35f, Car.slowSpeed);
		Assert.True(Manager.gameOver);
		Assert.Equal(0, Count("Explosion(Clone)"));

		// Entering the ramp sets FreezeRotationX and plays Jump; leaving it sets FreezeRotationZ
		// and steerAngle 20.
		Hit("PlayerCar", "T_Rampa");
		Assert.Equal(RigidbodyConstraints.FreezeRotationX, Car.rigidbody.constraints);
		Assert.Equal("Jump", Play.Get<Animation>("CarMeshes").playing);
		Example.Contact("PlayerCar", "T_Rampa", false);
		Assert.Equal(RigidbodyConstraints.FreezeRotationZ, Car.rigidbody.constraints);
		Assert.Equal(20f, Car.steerAngle);
		Hit("PlayerCar", "Freeze");
		Assert.Equal(RigidbodyConstraints.FreezePositionX, Car.rigidbody.constraints);

		Play.Run();
		Example.Speed(40);
		// T_Cont_Kill ends a fresh run with one explosion; a BuildingCollider hit leaves one
		// Building after 100 frames.
		Hit("PlayerCar", "T_Cont_Kill");
		Assert.True(Manager.gameOver);
		Assert.Equal(1, Count("Explosion(Clone)"));
		Hit("PlayerCar", "BuildingCollider");
		Example.Frames(100);
		Assert.Equal(1, Count("Building"));
	}

	[Fact]
	public void PauseStopsTimeAndFireAndItsMenuResumesOrLeavesAsDoTheGameOverButtons()
	{
		Play.Run();
		// Pausing stops time, shows PauseMenu and sets gameState 1 on car and gun, so neither fire
		// button spawns bullets.
		Example.Tap("PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Obj("PauseMenu").activeSelf);
		Assert.Equal(1, Car.gameState);
		Assert.Equal(1, Play.Get<Guns>("GunButton").gameState);
		Example.Tap("GunButton");
		Example.Tap("ShootButton");
		Assert.Equal(0, Count("Bullet(Clone)"));
		Example.Tap("Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Obj("PauseMenu").activeSelf);
		Assert.Equal(0, Play.Get<Guns>("GunButton").gameState);

		Example.Tap("PauseButton");
		// Leaving through MainMenu loads MMLoadingScene with timeScale back at 1, since timeScale
		// carries across scene loads.
		Example.Tap("MainMenu");
		Assert.Equal("MMLoadingScene", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);

		Play.Run();
		// After GameOver, Dice reloads MainScene_Last with gameOver cleared, while Restart loads
		// MainMenuScene.
		Manager.GameOver();
		Example.Tap("Dice");
		Assert.Equal("MainScene_Last", Application.loadedLevelName);
		Assert.False(Manager.gameOver);
		Play.Run();
		Manager.GameOver();
		Example.Tap("Restart");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}
}
