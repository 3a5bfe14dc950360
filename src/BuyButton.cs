/*
 * Relays a click on this collider to the linked shop's BuySelected.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour {

	public TablaShop tablaShop;
	
	void OnMouseUpAsButton() {
		if (tablaShop) {
			tablaShop.BuySelected();
		}
	}
	
}
