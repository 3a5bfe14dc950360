/*
 * Loads MainScene_Last as soon as the streamed level has fully downloaded.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public bool isLoading;

	void Awake () {
		
	}
	
	void Start () {
		isLoading = true;
	}
	
	void Update () {
		// Streaming progress reaches 1 only when the whole level is available.
		if (isLoading && Application.GetStreamProgressForLevel("MainScene_Last") == 1f) {
			Application.LoadLevel("MainScene_Last");
		}
	}
	
	void BeginLoading () {
		isLoading = true;
	}
}
