/*
 * Lists every car, gun or gadget in the catalog with its price and handles buying the selected
 * one. Rows are cellTemplate clones under the scrollable fondo; tapping one calls SetSelected.
 * That records the row and loads the item's prefab into the previewer. Because every catalog entry
 * gets a row, a row index is also a catalog index. BuySelected relies on this to look up prices
 * and ownership.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Parecido a tablaInventory (en realidad es la versión shop)
/// </summary>
public class TablaShop : MonoBehaviour {

	public const string Cars = "Cars";
	public const string Guns = "Guns";
	public const string Gadgets = "Gadgets";
	
	/// <summary>
	/// Current tab; Start sets it to Cars before building the car rows, so showTable(Cars) right
	/// after is ignored.
	/// </summary>
	public string mode;
	
	public Inventory inventory;
	private ArrayList carros;
	private ArrayList armas;
	private ArrayList accesorios;
	
	/// <summary>
	/// Row index of the tapped item, equal to its catalog index in the current tab.
	/// </summary>
	private int selectedIndex;
	
	private ArrayList itemsTabla;
	
	public GameObject cellTemplate;
	
	public Scrollable fondo;
	
	public Previewer previewer;
	
	public TextMesh moneyTextMesh;
	
	public AudioSource buttonSound;
	
	public AudioSource purchaseSound;
	
	public AudioSource notEnoughMoneySound;
	
	// Use this for initialization
	void Start () {
		
		
		this.mode = Cars;
	
		// Catalogs are loaded before any table is built, and the list exists before mostrarCarros
		// adds to it.
		inventory = Inventory.sharedInventory();
		
		carros = inventory.GetAllVehicles();
		armas = inventory.GetAllGuns();
		accesorios = inventory.GetAllGadgets();
		itemsTabla = new ArrayList();
		
		moneyTextMesh.text = string.Empty+inventory.GetMoney();
		
		mostrarCarros();
		
		// Coin purchases made elsewhere update the money label through this handler.
		StoreKitController.purchaseComplete += new StoreKitController.PurchaseCompleteEventHandler(refreshMoney);
	}
	
	void OnDestroy() {
		// A new delegate with the same target and method compares equal, so this removes the
		// handler added in Start. Otherwise the static event would keep calling into a destroyed
		// component.
		StoreKitController.purchaseComplete -= new StoreKitController.PurchaseCompleteEventHandler(refreshMoney);
	}
	
	void refreshMoney() {
		moneyTextMesh.text = string.Empty + inventory.GetMoney();
	}
	
	private void mostrarCarros() {
		for (int i = 0; i < carros.Count; i++)
		{
			GameObject newCell = (GameObject)Instantiate(cellTemplate, transform.position, transform.rotation);
			TableItem newTableItem = newCell.GetComponent<TableItem>();
			newTableItem.transform.Translate(0, -i, 0);
			newTableItem.transform.parent = fondo.transform;
			newTableItem.gameObject.layer = 9;
			
			
			newTableItem.textoNombre.text = (carros[i] as Hashtable)["name"] as string;
			// Owned items show "owned" in place of a price. An unowned car with cost 500 shows
			// "$500".
			if (inventory.DoesOwnVehicle(i)) {
				newTableItem.textoCosto.text = "owned";
			} else {
			
				newTableItem.textoCosto.text = "$"+System.Convert.ToInt32((carros[i] as Hashtable)["cost"]);
			}
			
			newTableItem.highlightPlane.scrollable = fondo;
			newTableItem.tablaShop = this;
			itemsTabla.Add(newTableItem);
		}
		
		(itemsTabla[0] as TableItem).OnPress();
	}
	
	private void mostrarArmas() {
		for (int i = 0; i <armas.Count; i++)
		{
			GameObject newCell = (GameObject)Instantiate(cellTemplate, transform.position, transform.rotation);
			TableItem newTableItem = newCell.GetComponent<TableItem>();
			newTableItem.transform.Translate(0, -i, 0);
			newTableItem.transform.parent = fondo.transform;
			newTableItem.gameObject.layer = 9;
			
			newTableItem.textoNombre.text = (armas[i] as Hashtable)["name"] as string;
			
			if (inventory.DoesOwnWeapon(i)) {
				newTableItem.textoCosto.text = "owned";
			} else {	
			newTableItem.textoCosto.text = "$"+System.Convert.ToInt32((armas[i] as Hashtable)["cost"]);
				
			}
			
			newTableItem.highlightPlane.scrollable = fondo;
			newTableItem.tablaShop = this;
			itemsTabla.Add(newTableItem);
		}
		(itemsTabla[0] as TableItem).OnPress();
	}
	
	/// <summary>
	/// Gadgets always show a price, since they can be bought repeatedly and are counted rather than
	/// owned.
	/// </summary>
	private void mostrarAccesorios() {
		for (int i = 0; i <accesorios.Count; i++)
		{
			GameObject newCell = (GameObject)Instantiate(cellTemplate, transform.position, transform.rotation);
			TableItem newTableItem = newCell.GetComponent<TableItem>();
			newTableItem.transform.Translate(0, -i, 0);
			newTableItem.transform.parent = fondo.transform;
			newTableItem.gameObject.layer = 9;
			
			
			newTableItem.textoNombre.text = (accesorios[i] as Hashtable)["name"] as string;
		
			newTableItem.textoCosto.text = "$"+System.Convert.ToInt32((accesorios[i] as Hashtable)["cost"]);
			
			newTableItem.highlightPlane.scrollable = fondo;
			newTableItem.tablaShop = this;
			itemsTabla.Add(newTableItem);
		}
		(itemsTabla[0] as TableItem).OnPress();
	}
	
	
	public void showTable(string newMode) {
		// Asking for the tab already shown leaves the rows as they are.
		if (newMode == mode) {
			return;
		}
		mode = newMode;
		disposeTable();
		switch(newMode) {
			case Cars: mostrarCarros(); break;
			case TablaShop.Guns: mostrarArmas(); break;
			case Gadgets: mostrarAccesorios(); break;
		}
	}
	
	private void disposeTable() {
		for (int i = 0; i < itemsTabla.Count; i++) {
			Destroy((itemsTabla[i] as MonoBehaviour).gameObject);
		}
		itemsTabla = new ArrayList();
	}
	
	/// <summary>
	/// Already-owned cars and guns return without any sound. Otherwise the purchase goes through
	/// only when money covers the cost; the purchase or not-enough-money sound follows. With 1200
	/// coins, a car costing 1000 is bought and leaves 200. A gadget costing 500 would then fail.
	/// </summary>
	public void BuySelected() {
		bool purchasedObject = false;
		
		if(mode == Cars) {
			if (!inventory.DoesOwnVehicle(selectedIndex)) {
			
				TableItem tableItem = itemsTabla[selectedIndex] as TableItem;
				Hashtable car = carros[selectedIndex] as Hashtable;
				int carCost = System.Convert.ToInt32(car["cost"]);
				// The inventory is charged only after AddVehicle succeeds in the same step, and
				// the label and row text are updated from the new balance.
				if (inventory.GetMoney() >= carCost) {
					inventory.AddVehicle(selectedIndex);
					
					inventory.DiscountMoney(carCost);
					moneyTextMesh.text = string.Empty + inventory.GetMoney();
					tableItem.textoCosto.text = "owned";
					purchasedObject = true;
				}
			} else {
				return;
			}
		} else if (mode == TablaShop.Guns) {
			if (!inventory.DoesOwnWeapon(selectedIndex)) {
				TableItem tableItem = itemsTabla[selectedIndex] as TableItem;
				Hashtable gun = armas[selectedIndex] as Hashtable;
				int gunCost = System.Convert.ToInt32(gun["cost"]);
				if (inventory.GetMoney() >= gunCost) {
					inventory.AddWeapon(selectedIndex);
					inventory.DiscountMoney(gunCost);
					moneyTextMesh.text = string.Empty + inventory.GetMoney();
					tableItem.textoCosto.text = "owned";
					purchasedObject = true;
				}
			} else {
				return;
			}
		} else { //Gadgets
			TableItem tableItem = itemsTabla[selectedIndex] as TableItem;
			Hashtable gadget = accesorios[selectedIndex] as Hashtable;
			int gadgetCost = System.Convert.ToInt32(gadget["cost"]);
			if (inventory.GetMoney() >= gadgetCost) {
				inventory.addGadget(selectedIndex);
				inventory.DiscountMoney(gadgetCost);
				moneyTextMesh.text = string.Empty + inventory.GetMoney();
				purchasedObject = true;
			}
			// The count is refreshed whether or not the purchase succeeded.
			previewer.SetTextPreview("x"+Inventory.sharedInventory().GetGadgetCount(selectedIndex));
		}
		
		if (purchasedObject == true) {
			purchaseSound.Play();
		} else {
			notEnoughMoneySound.Play();
		}
	}
	
	/// <summary>
	/// Clears every highlight and the count text, then records the tapped row. It then loads the
	/// matching prefab by name from the catalog for the current tab.
	/// </summary>
	public void SetSelected(TableItem selectedTableItem) {
		
		previewer.SetTextPreview(string.Empty);
		foreach (TableItem i in itemsTabla) {
				i.SetUnselected();
		}
		
		
		selectedIndex = itemsTabla.IndexOf(selectedTableItem);
		
		buttonSound.Play();
		
		ArrayList collection;
		if (mode == Cars) {
			collection = carros;
		} else if (mode == TablaShop.Guns) {
			collection = armas;
		} else {
			collection = accesorios;
		}
		
		string prefabName =( collection[selectedIndex] as Hashtable)["prefabName"] as string;
		
		
		previewer.PreviewObject(prefabName);
		
		// Guns use a fixed preview scale of 3 and cars use their catalog "scale" value; gadgets
		// keep whatever scale was set before.
		if (mode == Guns) {
			previewer.SetPreviewScale(3f);
		} else if (mode == Cars) {
			previewer.SetPreviewScale((float)System.Convert.ToDouble((collection[selectedIndex] as Hashtable)["scale"]));
		}
		// Gadgets are shown still, facing forward, with their owned count. Cars and guns rotate.
		if (mode == Gadgets) {
			previewer.ShouldAutoRotate = false;
			previewer.SetTextPreview("x"+Inventory.sharedInventory().GetGadgetCount(selectedIndex));
			previewer.ResetRotation();
		} else {
			previewer.ShouldAutoRotate = true;
		}
		
		
	}
}
