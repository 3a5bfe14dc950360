/*
 * Switches into the shop view and out of it. Activate turns on the preview and table cameras and
 * moves the main, filter and table cameras to x = 40. It also fits the preview camera's viewport
 * to the screen's aspect ratio. Deactivate only turns the two cameras off again.
 */
using UnityEngine;

public class ShopController : MonoBehaviour {
	
	public Camera tableCamera;
	
	public Camera previewCamera;
	
	public Camera filterCamera;
	
	public Camera mainCamera;
	
	public Previewer previewer;
	
	
	public Collider previewerTouchTarget;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Activate() {
		previewCamera.gameObject.SetActive(true);
		tableCamera.gameObject.SetActive(true);
		
		Vector3 veryLeftPos = new Vector3(40,0,0);
		
		mainCamera.transform.position = veryLeftPos;
		filterCamera.transform.position = veryLeftPos;
		tableCamera.transform.position = veryLeftPos;
		
		
		
		
		Rect newViewPort = new Rect(0.635f, 0.3f, 0.283f, 0.365f);
		
		
		// The ratio of the screen aspect to 4:3. On 16:9 it is 1.333, so width 0.283 becomes 0.212
		// and x becomes (0.635 − 0.5) / 1.333 + 0.5 ≈ 0.601.
		double aspectMenu = mainCamera.aspect / (3.0/4.0);
		
		Rect newViewPortTouch = newViewPort;
		newViewPortTouch.width /= (float)aspectMenu;
		newViewPortTouch.x =(float) ((newViewPortTouch.x -0.5) / aspectMenu + 0.5);
		
		
	
		// Gives the previewer the collider it should treat as its touch area.
		previewer.hitArea = previewerTouchTarget; 
		previewCamera.rect = newViewPortTouch;
	}
	
	public void Deactivate() {
		print("deactivateeee");
		previewCamera.gameObject.SetActive(false);
		tableCamera.gameObject.SetActive(false);
	}
}
