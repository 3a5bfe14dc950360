/*
 * Moves this object left on wider screens. The shift is (aspect × 3/4 − 1) × constante: 4:3 gives
 * no shift, and 16:9 gives (1.333 − 1) × 7 ≈ 2.33 units.
 */
using UnityEngine;

public class SelectorPosition : MonoBehaviour {
	
	public float 
	constante = 7.0f;
	
	// Use this for initialization
	void Start () {
		float aspect = Camera.mainCamera.aspect * 3.0f / 4.0f;
		
		double extra = aspect - 1.0f;
		
		Vector3 position = this.transform.position;
		
		position.x -= (float)(extra * constante);
		
		this.transform.position = position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
