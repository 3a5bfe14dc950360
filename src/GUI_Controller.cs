/*
 * On wake, shifts the object sideways in proportion to how much wider the screen is than 15:9:
 * right when dir is set, left otherwise.
 */
using UnityEngine;

public class GUI_Controller : MonoBehaviour {
	
	public Camera main;
	
	public bool dir;
	
	Vector3 posInicial;
	
	float constante = 35f;
	
	void Awake () {
		posInicial = transform.localPosition;
		// This is 0 at 15:9; at 16:9 it is 1.778*9/15-1 ≈ 0.067, which times 35 moves the object
		// about 2.3 units.
		double aspect = ((Camera.mainCamera.aspect*9f)/15f)-1;
		
		Vector3 pos = posInicial;
		if (dir)
			pos.x += (float)(aspect*constante);
		else
			pos.x -= (float)(aspect*constante);
		transform.localPosition = pos;
	}
	
	void Start () {
		
	}
	
	void Updaarstte() {
		double aspect = ((Camera.mainCamera.aspect*9f)/15f)-1;
		Vector3 pos = posInicial;
		if (dir)
			pos.x += (float)(aspect*constante);
		else
			pos.x -= (float)(aspect*constante);
		print (aspect);
		transform.localPosition = pos;
	}
}
