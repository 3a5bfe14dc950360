using UnityEngine;

/// <summary>
/// Drops the shadow under the car at a fixed height each frame.
/// </summary>
public class Shadow : MonoBehaviour {

	public Transform car;
	// Use this for initialization
	void Start () {
		car = GameObject.Find ("PlayerCar").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Only x and z follow the car, so the shadow stays flat on the ground when the car rises.
		gameObject.transform.position = new Vector3(car.transform.position.x, 3.469104f, car.transform.position.z);
	}
}
