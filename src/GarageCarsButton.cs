using UnityEngine;

/// <summary>
/// Shows the cars page of the garage inventory.
/// </summary>
public class GarageCarsButton : MonoBehaviour {
	public TablaInventory tablaInventory;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTouchUpAsButton() {
		tablaInventory.showTable("Cars");
	}
}
