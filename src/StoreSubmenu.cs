/*
 * Shows reachabilityObject when reachable is false and hides it when reachable is true.
 */
using UnityEngine;

public class StoreSubmenu : MonoBehaviour {
	
	public GameObject reachabilityObject;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetReachable(bool reachable) {
		if (reachable) {
			reachabilityObject.SetActive(false);
		} else {
			reachabilityObject.SetActive(true);
		}
	
	}
}
