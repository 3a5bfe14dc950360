/*
 * Speeds up a horde's animations and reveals members by their exact names.
 */
using UnityEngine;

public class HordaController : MonoBehaviour {

	public GameObject[] zombiesHorda;

	// Use this for initialization
	void Start () {
		// Every animation state of each member plays at three times normal speed.
		foreach (GameObject zombie in zombiesHorda) {
			foreach (AnimationState animacion in zombie.animation) {
				animacion.speed = 3;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Catch(){
		foreach (GameObject zombie in zombiesHorda) {
		}
	}

	/// <summary>
	/// The name must match exactly. ApearN does the same for members named HORDAN.
	/// </summary>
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
