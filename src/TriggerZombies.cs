using UnityEngine;

/// <summary>
/// Keeps the zombie trigger volume 10 units ahead of the car at height 6 on x 0.
/// </summary>
public class TriggerZombies : MonoBehaviour {

	Transform carTransform;

	// Use this for initialization
	void Start () {
		carTransform = GameObject.Find("PlayerCar").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Only z follows the car; a car off x 0 is not tracked sideways.
		transform.position = new Vector3(0, 6, carTransform.position.z+10 );
	}
}
