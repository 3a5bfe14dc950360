/*
 * Handles a click on a currency entry. With isPurchase set, it deducts amount from the coins
 * stored under "monedas" and does nothing if they fall short. Otherwise it requests the store
 * purchase matching 100, 200 or 300, and any other amount requests nothing.
 */
using UnityEngine;

public class CurrencyMovement : ScrollerDelegate
{
	public bool isPurchase = false;
	public int amount = 100;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public override void OnMouseClicked ()
	{
		Debug.Log ("is purchase" + isPurchase + "amount" + amount);
		if (isPurchase) {
				int coins = PlayerPrefs.GetInt ("monedas", 0);
				
				if(amount > coins){
				return;}
				coins -= amount;
				PlayerPrefs.SetInt ("monedas", coins);
				
		} else {

			Debug.Log ("ola k ase");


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
}
