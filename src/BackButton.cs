using UnityEngine;

/// <summary>
/// Closes the garage and shop and returns both cameras to the main menu spot.
/// </summary>
public class BackButton : MonoBehaviour {
	
	public Camera mainCamera;
	public Camera filterCamera;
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
		shopController.Deactivate();
		mainCamera.transform.position = new Vector3(0, 0, 0);
		// The filter camera has to follow the main camera so the overlay stays lined up.
		filterCamera.transform.position = mainCamera.transform.position;
	}
	
}
