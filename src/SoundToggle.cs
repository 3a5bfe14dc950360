/*
 * Shows and flips the sound setting stored in Preferences. Start finds Preferences by object name
 * if none was assigned, then draws the current state. Each click inverts the setting and redraws.
 */
using UnityEngine;

public class SoundToggle : MonoBehaviour {
	public Preferences prefs;
	
	public TextMesh textMeshOn;
	public TextMesh textMeshOff;
	public MeshRenderer rectOn;
	public MeshRenderer rectOff;
	public Material materialOn;
	public Material materialOff;
	// Use this for initialization
	void Start () {
		if (prefs == null) {
			Debug.LogWarning("set preferences manually to avoid gameobject.search overhead.");
			prefs=GameObject.Find("Preferences").GetComponent<Preferences>();
		}
		display();
	}
	
	/// <summary>
	/// The active label is drawn white and the inactive one in a reddish tone. The two rectangles
	/// swap materialOn and materialOff, so exactly one side looks highlighted.
	/// </summary>
	void display() {
		

		if (prefs.IsSoundEnabled()) {
			textMeshOn.GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
			textMeshOff.GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(145f/255f, 59f/255f, 55f/255f, 1f));
			
		
			
			rectOn.material = materialOn;
			rectOff.material = materialOff;
		} else {
			textMeshOff.GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
			textMeshOn.GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(145f/255f, 59f/255f, 55f/255f, 1f));
		
			rectOff.material = materialOn;
			rectOn.material = materialOff;
		}
	}
	
	/// <summary>
	/// The new state is read back from prefs by display, so the screen always matches what was
	/// stored.
	/// </summary>
	void OnMouseUpAsButton() {
		
		if (prefs.IsSoundEnabled()) {
			prefs.SetSoundEnabled(false);
			
		} else {
			
			prefs.SetSoundEnabled(true);
		}
		display();
	}
}
