using UnityEngine;

/// <summary>
/// Shows the guns page of the garage inventory.
/// </summary>
public class GarageGunsButton : MonoBehaviour {
	public TablaInventory tablaInventory;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTouchUpAsButton() {
		tablaInventory.showTable("Guns");
	}
}
