using UnityEngine;

/// <summary>
/// Holds only a reference to another object; it has no behaviour of its own.
/// </summary>
public class Container : MonoBehaviour {

    public GameObject container;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
