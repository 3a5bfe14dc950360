/*
 * Opens the shop's Gadgets table when this collider is clicked.
 */
using UnityEngine;

public class GadgetsButton : MonoBehaviour {

	public TablaShop tablaShop;
	
	void OnMouseUpAsButton() {
		if (tablaShop) {
			tablaShop.showTable("Gadgets");
		}
	}
	
}
