/*
 * Toggles the game between paused and running each time this object is clicked.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	/// <summary>
	/// Static, so every Pause instance shares it; Start sets it back to false.
	/// </summary>
	public static bool isPaused;
	public int state;
	public GameObject gameManager;
	public GameObject pauseMenu;
	public GameObject distance;
	// Use this for initialization
	void Start () {
		isPaused = false;
		state = 0;
	}
	
	// Update is called once per frame
	void Update (){
	
	}
	public void OnMouseDown(){

			if (isPaused == false) {					

					isPaused = true;
					// A timeScale of 0 also stops GameManager's Invoke timers and the
					// WaitForSeconds cooldowns in Guns.
					Time.timeScale = 0;
					gameManager.GetComponent<GameManager>().ChangeState(1);
					pauseMenu.SetActive(true);
				} else {
					isPaused = false;
					gameManager.GetComponent<GameManager>().ChangeState(0);
					Time.timeScale = 1;
					pauseMenu.SetActive(false);
				}			
		}



}
