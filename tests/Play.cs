using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes with the host calls the example uses.</summary>
static class Play
{
	public static Inventory Inventory { get { return Inventory.sharedInventory(); } }

	public static GameObject Obj(string name) { return Example.Find(name); }
	public static T Get<T>(string name) where T : Component { return Example.Find(name).GetComponent<T>(); }
	public static bool Exists(string name) { return Host.Objects.Any(g => g.name == name); }

	/// <summary>The texts that the active TextMeshes of that name show, in the order they were made.</summary>
	public static string[] Texts(string name)
	{
		return Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>().Where(t => t.name == name).Select(t => t.text).ToArray();
	}

	public static void Menu()
	{
		Example.Start("MainMenuScene");
		Example.Frames(2);
	}

	/// <summary>A new player who owns the catalogue's vehicle and gun, both current, with the gadgets, after the opening.</summary>
	public static void Run(int vehicle = 0, int gun = 0, int explode = 0, int shield = 0)
	{
		Example.Start("MainMenuScene");
		Inventory.AddVehicle(vehicle);
		Inventory.SetCurrentVehicle(Inventory.GetOwnedVehicles().IndexOf(vehicle));
		Inventory.AddWeapon(gun);
		Inventory.SetCurrentWeapon(Inventory.GetOwnedWeapons().IndexOf(gun));
		for (int i = 0; i < explode; i++) Inventory.addGadget((int)Gadgets.EXPLODE);
		for (int i = 0; i < shield; i++) Inventory.addGadget((int)Gadgets.SHIELD);
		Host.Load("MainScene_Last");
		Example.Frames(140);
	}
}
