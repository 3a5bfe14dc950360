/*
 * Opens the shop's Cars table when this collider is clicked.
 */
using UnityEngine;

public class CarsButton : MonoBehaviour {

	public TablaShop tablaShop;
	
	void OnMouseUpAsButton() {
		if (tablaShop) {
			tablaShop.showTable("Cars");
		}
	}
	
}
