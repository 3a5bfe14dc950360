/*
 * Credits coins for the three coin packs and notifies listeners. Each Buy method goes straight to
 * purchaseSuccessful with its product id. That method adds the matching coins to the shared
 * Inventory and then raises the static purchaseComplete event, which TablaShop uses to refresh its
 * money label.
 */
using UnityEngine;

public class StoreKitController : MonoBehaviour {
	
	public delegate void ProductsDataAvailable();
	public static event ProductsDataAvailable dataAvailable;
 
        public delegate void PurchaseCompleteEventHandler();
 
    public static event PurchaseCompleteEventHandler purchaseComplete;
	
	private static bool canMakePayments;
	private static bool canBuyNow;
    
	private static bool initialized = false;
	
 
	public static void Buy100Coins() {
		Debug.Log("buy100coins");
		purchaseSuccessful("zombies_100_coins",string.Empty,1);
	}
	
	
	public static void Buy200Coins() {
		Debug.Log("buy200coins");
		purchaseSuccessful("zombies_200_coins",string.Empty,1);
	}
	
	public static void Buy300Coins() {
		Debug.Log("buy300coins");
		purchaseSuccessful("zombies_300_coins",string.Empty,1);
	}
	
    private static void purchaseSuccessful(string productIdentifier, string receipt, int quantity)
    {
		// Pack sizes are 1000, 2500 and 6000 coins; an unknown id adds 0 but still raises the
		// event.
		int coins = 0;
		if (productIdentifier =="zombies_100_coins") {
			coins = 1000;
		} else if (productIdentifier == "zombies_200_coins") {
			coins = 2500;
		} else if (productIdentifier == "zombies_300_coins") {
			coins = 6000;
		}
        Inventory inventory = Inventory.sharedInventory();
		inventory.AddMoney(coins);
        
		print ("purchaseComplete");
		// The null check skips the raise when nothing is subscribed. Subscribers must unsubscribe
		// themselves because the event is static.
		if (purchaseComplete != null) purchaseComplete();
	
        
    }
    
}
