/*
 * Handles the car's side of ramps and zombies. Entering a ramp trigger freezes X rotation and
 * plays the meshes' animation; leaving it keeps only Z rotation frozen and sets PlayerCar steering
 * to 20. Staying in a Freeze trigger leaves only X position frozen and zeroes steering. A zombie
 * collision vibrates the device, throws the zombie upward and turns off its health.
 */
using System.Collections;
using UnityEngine;

public class Trigger : MonoBehaviour {
	
	public GameObject forcePoint;
	public AudioClip sound;
	
	public GameObject meshes;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider colliderCar) {
		if(colliderCar.name.Equals("T_Rampa")) {
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationX;
			PlayAnim();
		}
	}
	
	void OnTriggerExit(Collider colliderCar) {
		if(colliderCar.name.Equals("T_Rampa")) {
			print("Salio Rampa");
			rigidbody.constraints = RigidbodyConstraints.None;
			// Each assignment replaces the whole constraint mask, so only FreezeRotationZ remains
			// here. In the same way, only FreezePositionX remains after the Freeze branch.
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationZ;
			gameObject.GetComponent<PlayerCar>().steerAngle = 20f;
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.collider.gameObject.name.Contains("Zombie") ||
		   collision.collider.gameObject.name.Contains("ZOMBIE")){
			Handheld.Vibrate();
			// A single upward force of 12000 on the zombie's own rigidbody, applied at contact.
			collision.collider.rigidbody.AddForce(new Vector3(0, 12000, 0));
			collision.collider.GetComponent<Zombie>().TurnOffHealth();
		}
	}
	
	void OnTriggerStay(Collider colliderCar) {
		if(colliderCar.name.Equals("Freeze")) {
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX;
			gameObject.GetComponent<PlayerCar>().steerAngle = 0;
		}
	}
	
	IEnumerator DestroyZombie(GameObject zombie)
	{
		yield return new WaitForSeconds(2);
		Destroy(zombie);
	}
	
	void AutoDestruct() {
		Destroy(gameObject);
	}
	
	void PlayAnim() {
		meshes.animation.Play();
	}
}
