/*
 * On a click released over this object, plays the button sound and then opens the shop through
 * ShopController.Activate.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour {
	
	public ShopController shopController;
	
	public AudioSource botonSound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseUpAsButton() {
		botonSound.Play();
		shopController.Activate();
	}
}
