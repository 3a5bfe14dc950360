/*
 * Loads MainMenuScene as soon as the streamed level has fully downloaded.
 */
using UnityEngine;

public class MMLoadingScreen : MonoBehaviour {
	public bool isLoading;
	void Awake () {
		
	}
	
	void Start () {
		isLoading = true;
	}
	
	void Update () {
		// Streaming progress reaches 1 only when the whole level is available.
		if (isLoading && Application.GetStreamProgressForLevel("MainMenuScene") == 1f) {
			Application.LoadLevel("MainMenuScene");
		}
	}
	
	void BeginLoading () {
		isLoading = true;
	}
}
