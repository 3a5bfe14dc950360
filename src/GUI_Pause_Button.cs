/*
 * Routes a click to resume, garage or main menu by comparing its own GameObject with the three
 * assigned buttons.
 */
using UnityEngine;

public class GUI_Pause_Button : MonoBehaviour {
	
	public GameObject resumeButton;
	public GameObject garageButton;
	public GameObject mainMenuButton;
	
	public Pause pause;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseUpAsButton () {
		
		
		if (gameObject == resumeButton) {
			pause.OnMouseDown();
		}
		
		if (gameObject == garageButton) {
			
			Time.timeScale = 1f;
			// Garage and main menu load the same scene; the flag set here is the only difference
			// between them.
			Preferences.shouldStartInGarage = true;
			Application.LoadLevel("MMLoadingScene");
		}
		
		if (gameObject == mainMenuButton) {
			
			Time.timeScale = 1f;
			Application.LoadLevel("MMLoadingScene");
		}
	}
}
