using UnityEngine;

/// <summary>
/// Preferencias del jugador (el sonido, guardado en PlayerPrefs) y si el menú debe abrir el garage.
/// </summary>
public class Preferences : MonoBehaviour {

	public static bool shouldStartInGarage;

	void Start () {
		AudioListener.volume = IsSoundEnabled() ? 1f : 0f;
	}

	public bool IsSoundEnabled() {
		return PlayerPrefs.GetInt("sound", 1) == 1;
	}

	public void SetSoundEnabled(bool soundEnabled) {
		PlayerPrefs.SetInt("sound", soundEnabled ? 1 : 0);
		PlayerPrefs.Save();
		AudioListener.volume = soundEnabled ? 1f : 0f;
	}
}
