/*
 * Logs the press, then opens the shop's Guns table if linked.
 */
using UnityEngine;

public class GunsButton : MonoBehaviour {
	
	public TablaShop tablaShop;
	
	void OnMouseUpAsButton() {
        print("guns button up");
		if (tablaShop) {
			tablaShop.showTable("Guns");
		}
	}
	
}
