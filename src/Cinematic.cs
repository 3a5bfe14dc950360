/*
 * Runs the opening sequence from a black screen: it fades in, moves horda, then tilts this camera
 * and hands control to the player car. Awake covers the screen at once, and Start fades it out
 * over 0.35 s after a 0.5 s delay and starts an 11 s move. TurnCameraOn and RotateCamera each wait
 * before the next step, so EnableCar runs about 2.65 s after Start and destroys horda before its
 * move ends.
 */
using UnityEngine;

public class Cinematic : MonoBehaviour {

    public GameObject horda;
    public GameObject mainHorda;

	// Use this for initialization
	void Awake () {
        iTween.CameraFadeAdd();
        iTween.CameraFadeTo(iTween.Hash(
                                       "time", 0.01f,
                                       "amount", 1f,
                                       "delay", 0f
            ));
	}
    void Start()
    {
        iTween.CameraFadeTo(iTween.Hash(
                                       "time", .35f,
                                       "amount", 0f,
                                       "delay", .5f
            ));
        iTween.MoveTo(horda, new Vector3(0f, 6.5f, -860), 11);
        Invoke("TurnCameraOn", 1.0f);
    }
	// Update is called once per frame
	void Update () {
	
	}
    public void TurnCameraOff()
    {
        iTween.CameraFadeTo(iTween.Hash(
                                       "time", .5f,
                                       "amount", 0f,
                                       "delay", .05f));
    }
    public void TurnCameraOn()
    {
        Invoke("RotateCamera",1.0f);
    }
    public void RotateCamera()
    {
        iTween.RotateTo(this.gameObject,
                        iTween.Hash("time",1.0f,
                                    "rotation", new Vector3(12.5f,0,0),
                                    "delay",0f,
                                    "easeType", iTween.EaseType.easeInOutQuad));
        Invoke("EnableCar", 0.65f);
       
    }
    public void  EnableCar()
    {
        Destroy(horda);
        
        // Needs a CameraFollow on this object whose carro holds a PlayerCar.
        GetComponent<CameraFollow>().carro.GetComponent<PlayerCar>().enabled = true;
        mainHorda.SetActive(true);
    }
}
