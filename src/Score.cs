using UnityEngine;

/// <summary>
/// Holds the score copy that GameManager writes on each kill.
/// </summary>
public class Score : MonoBehaviour {

	public int score;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
