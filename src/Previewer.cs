using UnityEngine;

/// <summary>
/// Muestra un objeto (carro, arma o gadget) como hijo, en su propio lugar, girando mientras
/// ShouldAutoRotate; un dedo que se mueve sobre hitArea lo gira con su movimiento de lado.
/// </summary>
public class Previewer : MonoBehaviour {

	public Collider hitArea;
	public bool ShouldAutoRotate = true;
	public TextMesh textPreview;

	private GameObject previewObject;

	void Update () {
		if (previewObject == null) {
			return;
		}
		if (ShouldAutoRotate) {
			previewObject.transform.Rotate(0, 30f * Time.deltaTime, 0);
		}
		foreach (Touch touch in Input.touches) {
			RaycastHit hit;
			if (touch.phase == TouchPhase.Moved && hitArea != null
			    && hitArea.Raycast(Camera.main.ScreenPointToRay(touch.position), out hit, 1000)) {
				previewObject.transform.Rotate(0, -touch.deltaPosition.x, 0);
			}
		}
	}

	public void PreviewObject(string prefabName) {
		PreviewObject((GameObject)Instantiate(Resources.Load(prefabName)));
	}

	public void PreviewObject(GameObject newObject) {
		if (previewObject != null) {
			Destroy(previewObject);
		}
		previewObject = newObject;
		previewObject.transform.parent = transform;
		previewObject.transform.localPosition = Vector3.zero;
	}

	public void SetPreviewScale(float scale) {
		previewObject.transform.localScale = new Vector3(scale, scale, scale);
	}

	public void SetTextPreview(string text) {
		textPreview.text = text;
	}

	public void ResetRotation() {
		previewObject.transform.localRotation = Quaternion.identity;
	}
}
