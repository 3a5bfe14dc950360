/*
 * Keeps the camera at x zero, camH above the car and camB behind it on z each frame. MoveCam and
 * MoveBack set a target and a flag, and Update eases camB toward that target until it passes it.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public GameObject carro;
	public float camH;
	public float camB;
	public float camBack;
	public float camPosZ;
	public bool move = false;
	public bool moveBack = false;

	void Awake(){
		GameObject.Find ("ParticleBoost").particleSystem.enableEmission = false;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (move){
			// Lerp(a, a-b, t) gives a-b*t, so with camB 16, camBack 1.5 and a 0.02 s frame, camB
			// becomes 15.97.
			camB = Mathf.Lerp(camB,camB-camBack,Time.smoothDeltaTime);
			if(camB <= camPosZ){
				move = false;
			}
		}
		if(moveBack){
			camB = Mathf.Lerp(camB,camPosZ,Time.smoothDeltaTime);
			if(camB >= camPosZ){
				moveBack = false;
			}
		}
		transform.position = new Vector3(0, carro.transform.position.y + camH, carro.transform.position.z - camB);
	}

	public void MoveCam(float camBa){
		camPosZ = camB - camBa;
		camBack = camBa;
		move = true;
	}

	public void MoveBack(float camBa){
		camPosZ = camBa;
		camBack = camBa;
		moveBack = true;
	}
}
