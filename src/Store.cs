/*
 * Holds a StoreSubmenu reference; its frame and mouse-down handlers have empty bodies.
 */
using UnityEngine;

public class Store : MonoBehaviour {
	
	public StoreSubmenu storeSubmenu;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown() {
		
	}
}
