using UnityEngine;

/// <summary>
/// Switches from the garage to the shop view.
/// </summary>
public class ButtonZombieShop : MonoBehaviour {

	public GarageController garageController;
	public ShopController shopController;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseUpAsButton() {
		garageController.Deactivate();
		shopController.Activate();
	}
}
