using UnityEngine;

/// <summary>
/// Shows the gadgets page of the garage inventory.
/// </summary>
public class GarageGadgetButton : MonoBehaviour {
	public TablaInventory tablaInventory;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTouchUpAsButton() {
		tablaInventory.showTable("Gadgets");
	}
}
