/*
 * On click, calls Synchronize on the shared inventory and then loads the scene named LoadingScene.
 */
using UnityEngine;

public class TakeARide : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseUpAsButton() {
		Inventory.sharedInventory().Synchronize();
		Application.LoadLevel("LoadingScene");
	}
}
