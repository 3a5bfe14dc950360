/*
 * Loads the item catalogue once from the Inventory text resource and keeps what the player owns in
 * PlayerPrefs. sharedInventory creates the single instance on first use. The constructor reads
 * vehicles, guns and gadgets into lists of Hashtables in catalogue order, so a list position is
 * the item's catalogue index. Owned vehicles and weapons are stored as comma-separated catalogue
 * indices. The current vehicle and weapon are positions in those owned lists, so the data getters
 * look up twice. Gadget counts and money are plain integer keys, written to disk when Synchronize
 * calls PlayerPrefs.Save.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// El catálogo (Resources/Inventory.xml) y lo que el jugador tiene: carros y armas (índices del
/// catálogo), el carro y el arma actuales (índices en la lista de los que tiene), gadgets y monedas.
/// Todo se guarda en PlayerPrefs.
/// </summary>
public class Inventory {

	private static Inventory shared;

	private ArrayList vehicles;
	private ArrayList guns;
	private ArrayList gadgets;

	public static Inventory sharedInventory() {
		if (shared == null) {
			shared = new Inventory();
		}
		return shared;
	}

	private Inventory() {
		XmlDocument catalogue = new XmlDocument();
		catalogue.LoadXml((Resources.Load("Inventory") as TextAsset).text);
		vehicles = ReadItems(catalogue, "vehicle");
		guns = ReadItems(catalogue, "gun");
		gadgets = ReadItems(catalogue, "gadget");
	}

	private ArrayList ReadItems(XmlDocument catalogue, string kind) {
		ArrayList items = new ArrayList();
		// SelectNodes(kind) takes only the root's direct children with that element name, in
		// document order. scale is optional and is parsed with the invariant culture, so a dot
		// decimal reads the same under every system culture.
		foreach (XmlElement element in catalogue.DocumentElement.SelectNodes(kind)) {
			Hashtable item = new Hashtable();
			item["prefabName"] = element.GetAttribute("prefabName");
			item["name"] = element.GetAttribute("name");
			item["cost"] = int.Parse(element.GetAttribute("cost"));
			if (element.HasAttribute("scale")) {
				item["scale"] = float.Parse(element.GetAttribute("scale"), System.Globalization.CultureInfo.InvariantCulture);
			}
			items.Add(item);
		}
		return items;
	}

	public ArrayList GetAllVehicles() { return vehicles; }
	public ArrayList GetAllGuns() { return guns; }
	public ArrayList GetAllGadgets() { return gadgets; }

	// Un jugador nuevo tiene el primer carro y la primera arma.
	private ArrayList GetOwned(string key) {
		ArrayList owned = new ArrayList();
		// A missing key reads as "0", which gives [0]. A stored "0,3,5" gives [0, 3, 5].
		foreach (string index in PlayerPrefs.GetString(key, "0").Split(',')) {
			owned.Add(int.Parse(index));
		}
		return owned;
	}

	private void AddOwned(string key, int index) {
		if (!GetOwned(key).Contains(index)) {
			// The new index is appended to the stored string, or to "0" when nothing is stored. A
			// new player buying item 2 therefore ends with "0,2" and keeps the free first item. An
			// index already owned is not added twice.
			PlayerPrefs.SetString(key, PlayerPrefs.GetString(key, "0") + "," + index);
		}
	}

	public ArrayList GetOwnedVehicles() { return GetOwned("ownedVehicles"); }
	public bool DoesOwnVehicle(int index) { return GetOwnedVehicles().Contains(index); }
	public void AddVehicle(int index) { AddOwned("ownedVehicles", index); }
	public int GetCurrentVehicle() { return PlayerPrefs.GetInt("currentVehicle", 0); }
	public void SetCurrentVehicle(int ownedIndex) { PlayerPrefs.SetInt("currentVehicle", ownedIndex); }

	public Hashtable GetCurrentVehicleData() {
		// The lookup takes two steps. With owned "0,3" and currentVehicle 1, the owned list gives
		// 3, which picks catalogue entry 3.
		return vehicles[(int)GetOwnedVehicles()[GetCurrentVehicle()]] as Hashtable;
	}

	public ArrayList GetOwnedWeapons() { return GetOwned("ownedWeapons"); }
	public bool DoesOwnWeapon(int index) { return GetOwnedWeapons().Contains(index); }
	public void AddWeapon(int index) { AddOwned("ownedWeapons", index); }
	public void SetCurrentWeapon(int ownedIndex) { PlayerPrefs.SetInt("currentWeapon", ownedIndex); }

	public int GetCurrentWeapon() {
		return GetOwnedWeapons().Count == 0 ? -1 : PlayerPrefs.GetInt("currentWeapon", 0);
	}

	public Hashtable GetCurrentWeaponData() {
		return guns[(int)GetOwnedWeapons()[GetCurrentWeapon()]] as Hashtable;
	}

	public int GetGadgetCount(int index) { return PlayerPrefs.GetInt("gadget" + index, 0); }
	public void addGadget(int index) { PlayerPrefs.SetInt("gadget" + index, GetGadgetCount(index) + 1); }
	public void useGadget(int index) { PlayerPrefs.SetInt("gadget" + index, GetGadgetCount(index) - 1); }

	// Las monedas van en "monedas", la misma llave que usa CurrencyMovement.
	public int GetMoney() { return PlayerPrefs.GetInt("monedas", 0); }
	public void AddMoney(int amount) { PlayerPrefs.SetInt("monedas", GetMoney() + amount); }
	public void DiscountMoney(int amount) { PlayerPrefs.SetInt("monedas", GetMoney() - amount); }

	public void Synchronize() {
		// The values set by the methods above are written to disk here.
		PlayerPrefs.Save();
	}
}
