/*
 * Builds the scrolling list of owned cars or weapons, or of all gadgets, and applies the player's
 * choice. Each row is a clone of cellTemplate parented under fondo, so dragging fondo scrolls
 * every row. Tapping a row calls back SetSelected. This stores the row's position as the current
 * vehicle or weapon and rebuilds the preview car with its mounted gun.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Dibuja la tabla (objeto negro chiquito) que funciona para 
/// "Cars", que tiene todos los carros que podemos escoger (los que compramos)
/// "Guns", que tiene todos los guns que podemos escoger (los que compramos)
/// "Gadgets",
/// Carga el catálogo a través de #Inventory.
/// </summary>
public class TablaInventory : MonoBehaviour {

	/// <summary>
	/// Used both as mode values and as switch labels in showTable.
	/// </summary>
	public const string Cars = "Cars";
	public const string Guns = "Guns";
	public const string Gadgets = "Gadgets";
	
	public string mode;
	
	
	public Inventory inventory;
	/// <summary>
	/// Full catalogs from Inventory; each entry is a Hashtable with at least "name" and
	/// "prefabName". The owned lists hold indices into these.
	/// </summary>
	private ArrayList carros;
	private ArrayList armas;
	private ArrayList accesorios;
	
	/// <summary>
	/// Position of the chosen row in itemsTabla. For cars and guns this is a position in the owned
	/// list, not a catalog index.
	/// </summary>
	private int selectedIndex;
	
	/// <summary>
	/// Rows currently on screen, in top-to-bottom order.
	/// </summary>
	private ArrayList itemsTabla;
	
	public GameObject cellTemplate;
	
	public Scrollable fondo;
	
	public Previewer previewer;
	
	public AudioSource replacePartSound;
	
	
	
	
	
	void Start () {
		
		this.mode = Cars;

		loadInventory();
		
		showTable(Cars);
	}
	
	/// <summary>
	/// Clears the preview text every time. The catalogs are fetched only when inventory was unset,
	/// so later calls reuse them.
	/// </summary>
	private void loadInventory() {
		previewer.SetTextPreview(string.Empty);
		//humm, pensé que podía dar un error de serialización, pero parece que no.
		if (inventory == null) {
			inventory = Inventory.sharedInventory();
			carros = inventory.GetAllVehicles();
			armas = inventory.GetAllGuns();
			accesorios = inventory.GetAllGadgets();
			
		}
	}
	
	private void mostrarCarros() {
		loadInventory();
		
		//IT: xq queremos mostrar los carros que poseas nomás
		ArrayList vehiculover = inventory.GetOwnedVehicles();

		
		for (int i = 0; i < vehiculover.Count; i++)
		{
			// Rows start at this object's position; Translate then drops row i by i units, and
			// parenting keeps that world position.
			GameObject newCell = (GameObject)Instantiate(cellTemplate, transform.position, transform.rotation);
			TableItemInventory newTableItem = newCell.GetComponent<TableItemInventory>();
			newTableItem.transform.Translate(0, -i, 0);
			newTableItem.transform.parent = fondo.transform;
			newTableItem.gameObject.layer = 9;
			
			//IT: los números al frente del XML
			int indice = System.Convert.ToInt32(vehiculover[i]);
			
			
			newTableItem.textoNombre.text = (carros[indice] as Hashtable)["name"] as string;
			
			//IT: Hacemos que se pueda seleccionar este item si están escogiendo el carro :-p
			newTableItem.highlightPlane.scrollable = fondo;
			newTableItem.tablaInventory = this;
			itemsTabla.Add(newTableItem);
		}
		// The current vehicle is stored as a row position by SetSelected, so it indexes itemsTabla
		// directly. Pressing that row highlights it and builds the preview.
		int currentCar = inventory.GetCurrentVehicle();
		(itemsTabla[currentCar] as TableItemInventory).OnPress();
	}
	
	private void mostrarArmas() {
		loadInventory();
		
		ArrayList armaver = inventory.GetOwnedWeapons();
		
		for (int i = 0; i <armaver.Count; i++)
		{
			GameObject newCell = (GameObject)Instantiate(cellTemplate, transform.position, transform.rotation);
			TableItemInventory newTableItem = newCell.GetComponent<TableItemInventory>();
			newTableItem.transform.Translate(0, -i, 0);
			newTableItem.transform.parent = fondo.transform;
			newTableItem.gameObject.layer = 9;
			
			//IT: los números al frente del XML
			int indice = System.Convert.ToInt32(armaver[i]);
			
			
			newTableItem.textoNombre.text = (armas[indice] as Hashtable)["name"] as string;
			
			newTableItem.highlightPlane.scrollable = fondo;
			newTableItem.tablaInventory = this;
			itemsTabla.Add(newTableItem);
		}
		
		int currentWeapon = inventory.GetCurrentWeapon();
		// A value of -1 means no weapon is chosen, so no row is preselected.
		if (currentWeapon != -1) {
			(itemsTabla[currentWeapon] as TableItemInventory).OnPress();
		}
	}
	
	/// <summary>
	/// Unlike cars and guns, every catalog gadget gets a row, so row i is gadget i. Its count is
	/// shown as "x" followed by the number.
	/// </summary>
	private void mostrarAccesorios() {
		loadInventory();
		
		for (int i = 0; i <accesorios.Count; i++)
		{
			GameObject newCell = (GameObject)Instantiate(cellTemplate, transform.position, transform.rotation);
			TableItemInventory newTableItem = newCell.GetComponent<TableItemInventory>();
			newTableItem.transform.Translate(0, -i, 0);
			newTableItem.transform.parent = fondo.transform;
			newTableItem.gameObject.layer = 9;
			
			newTableItem.textoNombre.text = (accesorios[i] as Hashtable)["name"] as string;
			newTableItem.textoCount.text = "x"+Inventory.sharedInventory().GetGadgetCount(i);
			
			newTableItem.highlightPlane.scrollable = fondo;
			newTableItem.tablaInventory = this;
			itemsTabla.Add(newTableItem);
		}
		
	}
	
	
	public void showTable(string newMode) {
		// Asking for the tab already shown leaves the current rows in place.
		if (newMode == mode) {
			return;
		}
		mode = newMode;
		disposeTable();
		switch(newMode) {
			case Cars: mostrarCarros(); break;
			case TablaInventory.Guns: mostrarArmas(); break;
			case Gadgets: mostrarAccesorios(); break;
		}
	}
	
	
	private void disposeTable() {
		// The null check covers the first call, before any list exists; a fresh list always
		// follows.
		if (itemsTabla != null) {
			for (int i = 0; i < itemsTabla.Count; i++) {
				Destroy((itemsTabla[i] as MonoBehaviour).gameObject);
			}
		}
		itemsTabla = new ArrayList();
	} 
	
	/// <summary>
	/// Clears every highlight before recording the tapped row, so only the row that calls
	/// SetSelected next stays lit. In the Gadgets tab nothing is stored, but the preview is still
	/// rebuilt from the stored car and weapon.
	/// </summary>
	public void SetSelected(TableItemInventory selectedTableItem) {
		
	
		foreach(TableItemInventory i in itemsTabla) {
				i.SetUnselected();
		}
		
		
		selectedIndex = itemsTabla.IndexOf(selectedTableItem);
		
		//IT: En inventario podemos meter el código para que se pueda seleccionar uno de los carros
		
		if (mode == Cars) {
			inventory.SetCurrentVehicle(selectedIndex);
		} else if (mode == TablaInventory.Guns) {
			inventory.SetCurrentWeapon(selectedIndex);
		} else {
			//Somos superficiales, no trabajamos con los accesorios (no puedes hacer nada oiste)
		}
		
		
		
		//it: bien, lo que necesito saber es la ruta del carro que se eligió (con el índice obtengo la ruta del grupo de prefabs).
		string prefabName = (carros[System.Convert.ToInt32(inventory.GetOwnedVehicles()[inventory.GetCurrentVehicle()])] as Hashtable)["prefabName"] as string;
		
		GameObject newCar = (GameObject) Instantiate(Resources.Load(prefabName));
		ZombieRunnerCar carscript = newCar.GetComponent<ZombieRunnerCar>();
		
		
		print(inventory.GetCurrentWeapon());
		if (inventory.GetCurrentWeapon() != -1) {
			prefabName = (armas[System.Convert.ToInt32(inventory.GetOwnedWeapons()[inventory.GetCurrentWeapon()])] as Hashtable)["prefabName"] as string;
			
			GameObject newGun = (GameObject) Instantiate(Resources.Load(prefabName));
			
			// The gun is parented to the car's mountPoint and snapped to its origin, so the car
			// carries it in the preview.
			newGun.transform.parent = carscript.mountPoint;
			newGun.transform.localPosition = Vector3.zero;
		}


		
		 

		previewer.PreviewObject(newCar);
		previewer.ShouldAutoRotate = true;
		
		replacePartSound.Play();
		
			
		
	}
	
	/// <summary>
	/// Sets mode directly instead of through showTable, so the car rows are rebuilt even when the
	/// Cars tab is already shown.
	/// </summary>
	public void refreshInfo() {
		
		mode = Cars;
		disposeTable();
		
		
		//it mostramos el carro que estaba
		mostrarCarros();
		
	}
	

	
	
}
