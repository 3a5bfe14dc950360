using UnityEngine;

/// <summary>
/// Forwards a click on this collider to the car's shoot method.
/// </summary>
public class Shoot : MonoBehaviour {

	public GameObject car;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown(){
		car.GetComponent<PlayerCar>().Shoot ();

	}
	
}
