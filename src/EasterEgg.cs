/*
 * Counts touch-ups; every 51st resets the count and adds 10000 money.
 */
using UnityEngine;

public class EasterEgg : MonoBehaviour {

    private int tapcount;

    public void OnTouchUp()
    {
        tapcount++;

        if( tapcount > 50 )
        {
            tapcount = 0;
            Inventory.sharedInventory().AddMoney(10000);
        }
    }
}
