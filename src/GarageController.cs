/*
 * Shows and hides the garage. Activate moves three cameras to x 20 and enables the preview and
 * table cameras. It also fits the preview viewport, builds a gun-mounted taxi for the previewer
 * and refreshes the inventory. Deactivate only disables those two cameras, so callers such as
 * BackButton reset positions.
 */
using UnityEngine;

public class GarageController : MonoBehaviour {

	public Camera tableCamera;
	public Camera previewCamera;
	public Camera filterCamera;
	public Camera mainCamera;
	public Previewer previewer;
	public Collider previewerTouchTarget;
	public TablaInventory tablaInventory;
	
	// Use this for initialization
	void Start () {	
		// The flag is cleared before activating, so the garage opens this way only once.
		if (Preferences.shouldStartInGarage) {
			Preferences.shouldStartInGarage = false;
			Activate();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Activate () {
		previewCamera.gameObject.SetActive(true);
		tableCamera.gameObject.SetActive(true);

		Vector3 position = new Vector3 (20, 0, 0);
		mainCamera.transform.position = position;
		filterCamera.transform.position = position;
		tableCamera.transform.position = position;
		Rect viewport = new Rect (0.21f, 0.23f, 0.365f, 0.43f);
		// The viewport is laid out for 16:9 and scaled about the screen centre; at 4:3,
		// widthAdjust 0.75 gives width 0.487 and x 0.113.
		double widthAdjust = mainCamera.aspect / (16.0f/9.0f);
		Rect viewportRelativeCamera = viewport;
		viewportRelativeCamera.width /= (float)widthAdjust;
		viewportRelativeCamera.x = (float)((viewportRelativeCamera.x - 0.5) / widthAdjust + 0.5);
		previewCamera.rect = viewportRelativeCamera;
		GameObject objeto = Instantiate(Resources.Load("Taxi")) as GameObject;
		GameObject arma = Instantiate(Resources.Load("GatlingGun")) as GameObject;
		ZombieRunnerCar zr = objeto.GetComponent<ZombieRunnerCar>();
		arma.transform.parent = zr.mountPoint;
		arma.transform.localPosition = Vector3.zero;

		previewer.hitArea = previewerTouchTarget;
		previewer.PreviewObject(objeto);
		tablaInventory.refreshInfo();
		
	}
	
	public void Deactivate () {

		previewCamera.gameObject.SetActive(false);
		tableCamera.gameObject.SetActive(false);
	}
}
