/*
 * A spawned projectile schedules its own removal destruct_time seconds after Start. It is removed
 * sooner if it hits an object whose name contains one of the listed substrings.
 */
using System;
using UnityEngine;

public class Bullet : MonoBehaviour {
	public GameObject blood;
	public float destruct_time;
	// Use this for initialization
	void Start () {
		Invoke("AutoDestruct",destruct_time);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter(Collision collision){
		if(collision.collider.gameObject.name.Contains("Zombie") || collision.collider.gameObject.name.Contains("ZOMBIE") || collision.collider.gameObject.name.Contains("Container")){
			// The blood object spawns at the hit object's position and lasts three seconds.
			GameObject m = Instantiate(blood, collision.transform.position, Quaternion.identity) as GameObject;
			Destroy (m,3.0f);
			Destroy(gameObject);
		}
		if(collision.collider.gameObject.name.Contains("Pared")){
			Destroy(gameObject);
		}	
	}

	private void AutoDestruct() {
		Destroy(gameObject);
	}
}
