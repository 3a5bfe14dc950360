/*
 * Drives a car forward through rear-wheel torque and steers it from device tilt. It fires paired
 * bullets, and reacts to collisions and triggers by object name. An obstacle hit slows the car,
 * pulls the camera closer, moves horda forward, tints the damage screen and restarts a recovery
 * countdown that Update finishes. A hit at z speed 25 or less, or entering T_Cont_Kill, brakes the
 * car and sets gameOver on GameManager. It then calls Catch on both horda controllers and calls
 * GameManager.GameOver two seconds later. A Boost trigger sets fixed torque and lifts the speed
 * cap for four seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCar : MonoBehaviour {
	public bool isPhone;
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	public float torque = 500;
	/// <summary>
	/// Speed cap on velocity.z while slowedDown. Each obstacle hit lowers it by 8, so 35 becomes 27
	/// and then 19, and recovery restores it to 35.
	/// </summary>
	public float slowSpeed = 35;
	public bool slowedDown;
	public bool isBoosted;
	public bool justHit;
	public bool justShoot;
	public GameObject camera;
	public GameObject horda;
	public GameObject bullet;
	public GameObject blood;
	public GameObject sound1;
	public AudioClip crash;
	public AudioClip sound;
	public AudioClip shot;

	public float steerAngle;
	public float maxRotation;
	public float carRotation;

	public GameObject shield;
	public GameObject saw;
	public bool gadget_explode;
	public bool gadget_shield;

	public bool showingBlood;
	public GameObject screenBlood;

	public GameObject gameManager;
	public int gameState;
	/// <summary>
	/// Once true, later impacts do not spawn the smoke object or play the first crash sound again.
	/// </summary>
	private bool isBroken;

	/// <summary>
	/// Grows by 0.1 per frame, not per second, while startTimer is set, so a recoverTime of 30
	/// takes 300 frames.
	/// </summary>
	public float timer;
	public float recoverTime;
	public bool startTimer;

	public GameObject bulletCar;
	public GameObject bulletCar2;
	public Transform weapons;
	public GameObject damageScreen;
	public GameObject explosion;
	public GameObject humo;
	public GameObject hordaGO;
	/// <summary>
	/// Saved in Start so recovery can return horda to where it began.
	/// </summary>
	public Vector3 initPosHorda;

	void Awake(){
		// Alpha zero keeps the enabled damage screen invisible until hits add alpha to it.
		this.damageScreen.renderer.material.color = new Color(1,1,1,0);
		this.damageScreen.renderer.enabled = true;
		timer = 0;
		startTimer = false;
	}

	// Use this for initialization
	void Start () {
		weapons = GameObject.Find ("Taxi_Armas").transform;
		gameState = 0;
		showingBlood = false;
		float downVel = -1.5f;
		// Lowers the center of mass 1.5 units below the car's origin, which makes the car resist
		// rolling in turns.
		rigidbody.centerOfMass = new Vector3(0,downVel,0);
		initPosHorda = horda.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// The shield shows only when gadget_shield is on and gadget_explode is off, so with both
		// on neither the shield nor the saw shows.
		if(gadget_shield && !gadget_explode){
			shield.renderer.enabled = true;
		} else{
			shield.renderer.enabled = false;
		}

		if(gadget_explode && !gadget_shield){
			saw.renderer.enabled = true;
			saw.transform.Rotate (new Vector3 (0, -65, 0) * Time.deltaTime);
		} else {
			saw.renderer.enabled = false;
		}

		// Drag rises with speed, for example 0.2 at a speed of 50.
		rigidbody.drag = rigidbody.velocity.magnitude / 250;
		// Torque is split across the rear wheels: 500 gives 250 each, and 200 after a hit gives
		// 100 each.
		BackLeftWheel.motorTorque = torque/2;
		BackRightWheel.motorTorque = torque/2;
		if(!slowedDown && isBoosted){
			BackLeftWheel.motorTorque = 250;
			BackRightWheel.motorTorque = 250;
		}
		// The normal cap cuts motor torque at z speed 35. A boosted car skips this cap, and a
		// slowed car uses slowSpeed instead.
		if (gameObject.rigidbody.velocity.z >= 35 && !slowedDown && !isBoosted){
			BackLeftWheel.motorTorque = 0;
			BackRightWheel.motorTorque = 0;
		}
		if (gameObject.rigidbody.velocity.z > slowSpeed && slowedDown){
			BackLeftWheel.motorTorque = 0;
			BackRightWheel.motorTorque = 0;

		}	

		// With a tilt of 0.5 and maxRotation 10, both front wheels steer 10 degrees. Boost halves
		// maxRotation to 5.
		FrontLeftWheel.steerAngle = Input.acceleration.x * 2 * maxRotation;
		FrontRightWheel.steerAngle = Input.acceleration.x * 2 * maxRotation;

		// Keyboard fire sends both bullets along world forward at 300. Shoot instead uses the
		// car's facing at 200.
		if(Input.GetKeyDown("space")){
			sound1.audio.PlayOneShot (shot, 0.35f);
			// The two bullets spawn 0.9 units to either side of weapons and 3 units ahead of it.
			bulletCar = (GameObject)Instantiate(bullet,weapons.position + new Vector3(0.9f,0,3.0f),new Quaternion(0,0,0,0));
			bulletCar.rigidbody.velocity = Vector3.forward * 300;
			bulletCar2 = (GameObject)Instantiate(bullet,weapons.position + new Vector3(-0.9f,0,3.0f),new Quaternion(0,0,0,0));
			bulletCar2.rigidbody.velocity = Vector3.forward * 300;
		}

		if(startTimer){
			timer += 0.1f;
			// Recovery happens only while slowedDown. It restores the cap, eases the camera back
			// toward 18 and stops the countdown.
			if(timer >= recoverTime && slowedDown){
				justHit = false;
				slowSpeed = 35;
				camera.GetComponent<CameraFollow>().MoveBack(18);
				horda.transform.localPosition = initPosHorda;
				timer = 0;
				startTimer = false;
				slowedDown = false;
			}
		}
	}

	void OnCollisionEnter(Collision collision){
		// Zombie hits skip the smoke effect and get their parent removed later.
		bool zombie = collision.collider.gameObject.name.Contains("Zombie") || collision.collider.gameObject.name.Contains("ZOMBIE");
		if(collision.collider.gameObject.name.Contains("Zombie") || collision.collider.gameObject.name.Contains("ZOMBIE") || 
		   collision.collider.gameObject.name.Contains("GameOver") ||
		   collision.collider.gameObject.name.Contains("Container_Collider") ||
		   collision.collider.gameObject.name.Contains("BuildingCollider") ||
		   collision.collider.gameObject.name.Contains("Trash")||
		   collision.collider.gameObject.name.Equals("Container")){
			print ("Collider: " + collision.collider.name);
			if(!zombie && !isBroken){
				GameObject hum = Instantiate(humo) as GameObject;
				hum.transform.parent = this.transform;
				hum.transform.localPosition = Vector3.zero;
				isBroken = true;
				sound1.audio.PlayOneShot (crash, 0.35f);
			}

			sound1.audio.PlayOneShot (sound, 0.35f);
			// The flag lets only one ShowBlood run at a time; ShowBlood clears it when it ends.
			if(!showingBlood){
				showingBlood = true;
				StartCoroutine(ShowBlood());
			}
			// Boosted or shielded hits do not slow the car, but still end the game when z speed is
			// 25 or less.
			if(isBoosted || gadget_shield){
				Instantiate(blood,collision.transform.position,Quaternion.identity);
				if(gameObject.rigidbody.velocity.z <= 25){
					BackLeftWheel.brakeTorque = torque * 400;
					BackRightWheel.brakeTorque = torque * 400;
					horda.GetComponent<HordaController>().Catch();
					gameManager.GetComponent<GameManager>().gameOver = true;
					damageScreen.renderer.material.color += new Color(0,0,0,1);
					if(!zombie) {explode();}
					Invoke("MainMenu",2);
					hordaGO.SetActive(true);
					hordaGO.GetComponent<HordaControllerGO>().Catch();
				}
			} else {
				print ("GameObject RigidBody Velocity: " + gameObject.rigidbody.velocity.z);
				Instantiate(blood,collision.transform.position,Quaternion.identity);
				slowedDown = true;
				// Each hit stacks, lowering slowSpeed further and pushing horda 0.5 units closer.
				slowSpeed -= 8;
				camera.GetComponent<CameraFollow>().MoveCam(1.5f);
				horda.transform.position += new Vector3(0,0,0.5f);
				torque = 200;
				if(gameObject.rigidbody.velocity.z <= 25){
					BackLeftWheel.brakeTorque = torque * 4;
					BackRightWheel.brakeTorque = torque * 4;
					horda.GetComponent<HordaController>().Catch();
					gameManager.GetComponent<GameManager>().gameOver = true;
					Invoke("MainMenu",2);
					hordaGO.SetActive(true);
					hordaGO.GetComponent<HordaControllerGO>().Catch();
				}
				// Alpha rises by 0.25 per hit. HideBloodSplash resets it three seconds after each
				// hit.
				damageScreen.renderer.material.color += new Color(0,0,0,0.25f);
				StartCoroutine(HideBloodSplash());
				// The timer starts if idle and is zeroed on every hit, so each hit restarts the
				// recovery countdown.
				if(!startTimer){
					startTimer = true;
				}
				if(startTimer){
					RestartTimer();
				}
			}
			// Only zombies get their parent (the zombie's root) removed; containers, trash, buildings
			// and the game-over collider stay.
			if(zombie && !collision.collider.gameObject.name.Contains("Container") && !collision.collider.gameObject.name.Contains("Trash")
			   && !collision.collider.gameObject.name.Equals("Cont")){
				// The zombie's parent object is removed after a 1.8 second delay.
				StartCoroutine(DestroyZombie(collision));
			}
		}

		else if(collision.collider.gameObject.name.Contains("Pared")){
			// This contact only adds smoke and crash sound once, with no slowdown or game over.
			if(!isBroken){
				GameObject hum = Instantiate(humo) as GameObject;
				hum.transform.parent = this.transform;
				hum.transform.localPosition = Vector3.zero;
				isBroken = true;
				sound1.audio.PlayOneShot (crash, 0.35f);
			}
		}	
	}

	void OnTriggerEnter(Collider collider1) {
		// Boost works only when not already boosted. The trigger is destroyed so it fires once,
		// and WaitBoost undoes its changes after four seconds.
		if(collider1.gameObject.name.Equals("Boost") && !isBoosted){
			isBoosted = true;
			camera.GetComponent<CameraFollow>().camB = 18;
			GameObject.Find ("ParticleBoost").particleSystem.enableEmission = true;
			this.steerAngle = 5;
			this.maxRotation = 5;
			StartCoroutine(WaitBoost());
			Destroy(collider1.gameObject);
		}

		// Container triggers are ignored while boosted.
		if(collider1.gameObject.name.Contains("T_Cont") && !isBoosted){
			print ("Parent: " + collider1.name);
			if(!collider1.gameObject.name.Equals("T_Cont_Kill")){
				if(!isBroken){
					GameObject hum = Instantiate(humo) as GameObject;
					hum.transform.parent = this.transform;
					hum.transform.localPosition = Vector3.zero;
					isBroken = true;
					sound1.audio.PlayOneShot (crash, 0.35f);
				}
				print ("Torque");
				// The Container component on the trigger names the object that receives the push.
				GameObject cont = collider1.gameObject.GetComponent<Container>().container;
				int pushForce = 0;
				int pushOffset = 0;
				// A parent named Container gets force 700000 at offset 7, and any other parent
				// gets 80000 at offset 4.
				if(collider1.transform.parent.name.Equals("Container")){
					pushOffset = 7;
					pushForce = 700000; 
					print ("Cont: " + pushForce);
				} else{ 
					pushOffset = 4;
					pushForce = 80000; 
					print ("Trash: " + pushForce);
				}
				if(collider1.gameObject.name.EndsWith ("I")){
					cont.rigidbody.AddForceAtPosition(new Vector3(0, 0, pushForce), new Vector3(cont.transform.position.x - pushOffset, cont.transform.position.y, cont.transform.position.z));
				} else {
					cont.rigidbody.AddForceAtPosition(new Vector3(0, 0, pushForce), new Vector3(cont.transform.position.x + pushOffset, cont.transform.position.y, cont.transform.position.z));
				}
				Destroy(collider1.gameObject);
				sound1.audio.PlayOneShot (crash, 0.75f);
				slowedDown = true;
				slowSpeed -= 8;
				camera.GetComponent<CameraFollow>().MoveCam(2.5f);
				horda.transform.position += new Vector3(0,0,0.5f);
				torque = 200;
				// A slow hit here brakes at 40 times torque, for example 8000 after torque is set
				// to 200.
				if(gameObject.rigidbody.velocity.z <= 25){
					BackLeftWheel.brakeTorque = torque * 40;
					BackRightWheel.brakeTorque = torque * 40;
					horda.GetComponent<HordaController>().Catch();
					gameManager.GetComponent<GameManager>().gameOver = true;
					explode();
					Invoke("MainMenu",2);
					hordaGO.SetActive(true);
					hordaGO.GetComponent<HordaControllerGO>().Catch();
				}
				if(!showingBlood){
					showingBlood = true;
					StartCoroutine(ShowBlood());
				}
				if(!startTimer){
					startTimer = true;
				}
				if(startTimer){
					RestartTimer();
				}
			} else {
				// The kill trigger ends the game whatever the speed.
				print ("KILL");
				BackLeftWheel.brakeTorque = torque * 400;
				BackRightWheel.brakeTorque = torque * 400;
				horda.GetComponent<HordaController>().Catch();
				gameManager.GetComponent<GameManager>().gameOver = true;
				explode();
				Invoke("MainMenu",2);
				hordaGO.SetActive(true);
				sound1.audio.PlayOneShot (crash, 0.35f);
				hordaGO.GetComponent<HordaControllerGO>().Catch();
			}
		}
	}

	public void RestartTimer(){
		// Only resets the count; startTimer keeps its value.
		timer = 0;
	}

	IEnumerator Wait(){
		yield return new WaitForSeconds(7f);
		print ("Llego");
		// After seven seconds, if still slowed, clears the slow state and moves horda back 0.5
		// units.
		if(slowedDown){
			justHit = false;
			slowedDown = false;
			slowSpeed = 35;
			camera.GetComponent<CameraFollow>().MoveBack(18);
			horda.transform.position += new Vector3(0,0,-0.5f);
		}
	}

	IEnumerator HideBloodSplash(){
		yield return new WaitForSeconds(3f);
		// The color is reset to fully transparent white, as in Awake.
		damageScreen.renderer.material.color = new Color(1,1,1,0);
	}

	IEnumerator WaitContainer(){
		yield return new WaitForSeconds(7f);
		print ("Llego");
		// Same as Wait, but sets the camera distance straight to 16 instead of easing it.
		if(slowedDown){
			justHit = false;
			slowedDown = false;
			slowSpeed = 35;
			camera.GetComponent<CameraFollow>().camB = 16;
			horda.transform.position += new Vector3(0,0,-0.5f);
		}
	}

	IEnumerator DestroyZombie(Collision collision){
		yield return new WaitForSeconds(1.8f);
		// The collider may have been destroyed during the delay, so it is checked before the
		// parent is removed.
		if(collision.collider != null){
			Destroy (collision.transform.parent.gameObject); 
		}
	}

	IEnumerator WaitBoost(){
		yield return new WaitForSeconds(4f);
		isBoosted = false;
		// Restores the camera distance, particles and steering values that the Boost trigger
		// changed.
		camera.GetComponent<CameraFollow>().camB = 16;
		GameObject.Find ("ParticleBoost").particleSystem.enableEmission = false;
		this.steerAngle = 10;
		this.maxRotation = 10;
	}

	IEnumerator ShowBlood(){
		screenBlood.renderer.enabled = true;
		yield return new WaitForSeconds(1f);
		screenBlood.renderer.enabled = false;
		showingBlood = false;
	}

	void explode(){
		Instantiate(explosion, this.gameObject.transform.position, this.transform.rotation);
	}

	void MainMenu(){
		// Runs through Invoke two seconds after game over.
		gameManager.GetComponent<GameManager>().GameOver();
	}
	
	public void ChangeState(int state){
		gameState = state;
	}

	public void Shoot(){
		// Fires only in state 0 and only when a weapons transform exists. Bullets take the car's
		// yaw and travel along its forward direction.
		if(gameState == 0 && weapons){
			sound1.audio.PlayOneShot (shot, 0.35f);
			bulletCar = (GameObject)Instantiate(bullet,weapons.position + new Vector3(0.9f,0,3.0f),Quaternion.Euler(0,this.transform.eulerAngles.y,0));
			bulletCar.rigidbody.velocity = transform.forward * 200;
			bulletCar2 = (GameObject)Instantiate(bullet,weapons.position + new Vector3(-0.9f,0,3.0f),Quaternion.Euler(0,this.transform.eulerAngles.y,0));
			bulletCar2.rigidbody.velocity = transform.forward * 200;
		}
	}
}
