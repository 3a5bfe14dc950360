/*
 * Reveals horde members by name. After Catch, it turns all of them toward the car every frame and
 * plays their default animations.
 */
using UnityEngine;

public class HordaControllerGO : MonoBehaviour {
	
	public GameObject[] zombiesHorda;
	public GameObject car;
	
	public bool mirar;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// LookAt turns each member fully toward the car's position, including any tilt up or down.
		if (mirar) {
				foreach (GameObject zombie in zombiesHorda) {
					zombie.transform.LookAt(car.transform.position);
			}
		}
	}
	
	public void Catch(){
		
		foreach (GameObject zombie in zombiesHorda) {

		}

		mirar= true;
		 foreach(GameObject zombie in zombiesHorda){
			// Members without an Animation component are skipped.
			if(zombie.animation)
				zombie.animation.Play();
		}
	}
	
	public void ApearF(){
		foreach (GameObject zombie in zombiesHorda) {
			if(zombie.name.Equals("HORDAF")){
				zombie.SetActive(true);
			}
		}
	}
	
	public void ApearN(){
		foreach (GameObject zombie in zombiesHorda) {
			if(zombie.name.Equals("HORDAN")){
				zombie.SetActive(true);
			}
		}
	}
}
