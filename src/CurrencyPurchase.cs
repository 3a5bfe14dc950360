/*
 * Requests the store purchase matching amount (100, 200 or 300) on click while canBuy is set. It
 * hides processingPlane when onPurchaseSuccess or onPurchaseFailed is called, ignoring their
 * arguments.
 */
using UnityEngine;

public class CurrencyPurchase : MonoBehaviour {

	bool canBuy = false;
	public int amount = 100;
	public TextMesh purchaseCostText;
	public GameObject processingPlane;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseUpAsButton() {
		if (canBuy) {

			if (amount == 100) {
				StoreKitController.Buy100Coins ();
			}
			
			if (amount == 200) {
				StoreKitController.Buy200Coins ();
			}
			
			if (amount == 300) {
				StoreKitController.Buy300Coins ();
			}
		}
	}
	
	void onPurchaseSuccess( string id, string receipt, int quantity )
	{
		deactivatePlane();
	}

	void onPurchaseFailed( string error )
	{
		deactivatePlane();
	}

	void deactivatePlane()
	{
		processingPlane.SetActive(false);
	}
}
