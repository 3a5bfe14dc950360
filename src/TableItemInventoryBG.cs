/*
 * Forwards a tap reported by this object's Scroller to the inventory row's OnPress.
 */
using UnityEngine;

//IT: Esto está en las casillas de la Tabla (es el background)
public class TableItemInventoryBG : ScrollerDelegate {
	
	public TableItemInventory tableItem;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void OnMouseClicked() {
		tableItem.OnPress();
	}
}
