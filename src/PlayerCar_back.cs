/*
 * Runs the player's car: it steers from device tilt, sets rear-wheel torque under speed caps,
 * fires bullets and reacts to obstacles. A hit on a named obstacle, or entering a container
 * trigger, slows the car, moves the horde forward and moves the camera. If forward speed is 25 or
 * less at that moment, the wheels brake hard and GameManager ends the game 0.8 s later. Every
 * Update reads slowedDown, isBoosted and the two gadget flags to pick torque and gadget visuals,
 * and timed coroutines set the state back: 7 s after a hit, 4 s after a boost.
 */
using System.Collections;
using UnityEngine;

public class PlayerCar_back : MonoBehaviour {

	public bool isPhone;

	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;

	public float torque = 500f;

	/// <summary>
	/// True while a hit's penalty lasts; it caps speed at slowSpeed and blocks the boost torque.
	/// </summary>
	public bool slowedDown;
	public bool isBoosted;

	public bool justHit;
	public bool justShoot;

	public GameObject camera;
	public GameObject horda;
	public GameObject bullet;
	public GameObject blood;

	public GameObject sound1;

	public AudioClip sound;
	public AudioClip shot;

	/// <summary>
	/// Each hit before the reset takes 5 off, so two quick hits leave a cap of 25.
	/// </summary>
	public float slowSpeed = 35f;
	
	public float steerAngle;
	public float maxRotation;
	public float carRotation;
	
	public GameObject shield;
	public GameObject saw;
	
	
	public bool gadget_explode, gadget_shield;
	public bool showingBlood;
	public GameObject screenBlood;
	public GameObject gameManager;
	
	/// <summary>
	/// At 0 the three shooting methods fire; any other value blocks them.
	/// </summary>
	public int gameState;
	
	public GameObject bulletCar;
	public GameObject bulletCar2;
	public Transform weapons;

	public GameObject damageScreen;

	private void Awake() {
		// Starts fully transparent but rendered, so collisions only need to raise its alpha to
		// show it.
		damageScreen.renderer.material.color = new Color (1f,1f,1f,0f);
		damageScreen.renderer.enabled = true;

	}

	// Use this for initialization
	private void Start () {
		weapons = GameObject.Find("Taxi_Armas").transform;
		gameState = 0;
		showingBlood = false;
		float shiftDown = -1.5f;
		// Lowering the centre of mass 1.5 below the body makes the car harder to tip over.
		rigidbody.centerOfMass = new Vector3(0, shiftDown, 0);
	}
	
	// Update is called once per frame
	void Update () {
		// With both gadget flags set, neither the shield nor the saw is shown.
		if (gadget_shield && !gadget_explode) 
			shield.renderer.enabled = true;
		else
			shield.renderer.enabled = false;
		
		if (gadget_explode && !gadget_shield)
		{
			saw.renderer.enabled = true;
			saw.transform.Rotate(0,-65f*Time.deltaTime,0);
		}
		else
			saw.renderer.enabled = false;
		
		// Actualización del drag
		rigidbody.drag = rigidbody.velocity.magnitude / 250;

		// Torque is chosen in layers, with later steps winning: half of torque per wheel (500
		// gives 250), then 250 under boost when not slowed, then the caps below cut it to 0.
		BackLeftWheel.motorTorque = torque/2;
		BackRightWheel.motorTorque = torque/2;
		if (!slowedDown)
		{
			if (isBoosted)
			{
				BackLeftWheel.motorTorque = 250;
				BackRightWheel.motorTorque = 250;
			}
		}
		// At 35 or more forward speed an unslowed, unboosted car gets no drive, so only boost or
		// momentum takes it past 35.
		if (gameObject.rigidbody.velocity.z >= 35f)
		{
			if (!slowedDown && !isBoosted)
			{
				BackLeftWheel.motorTorque = 0;
				BackRightWheel.motorTorque = 0;
			}
		}
		if (gameObject.rigidbody.velocity.z > slowSpeed)
		{
			if (slowedDown)
			{
				BackLeftWheel.motorTorque = 0;
				BackRightWheel.motorTorque = 0;
			}
		}

		// Tilt is doubled and scaled by maxRotation: an x tilt of 0.5 with maxRotation 10 gives 10
		// degrees. Boost sets maxRotation to 5, which halves the steering.
		FrontLeftWheel.steerAngle = Input.acceleration.x * 2 * maxRotation;
		FrontRightWheel.steerAngle = Input.acceleration.x * 2 * maxRotation;
		
		if (Input.GetKeyDown(KeyCode.Space))
		{

			sound1.audio.PlayOneShot(shot,0.35f);
			// Two bullets go out, 0.9 to each side of the weapons mount and 3 ahead of it.
			// Keyboard shots fly at 300; the public shoot methods fire at 200.
			bulletCar = Instantiate(bullet, weapons.position + new Vector3(0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar.rigidbody.velocity = Vector3.forward * 300;
			bulletCar2 = Instantiate(bullet, weapons.position + new Vector3(-0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar2.rigidbody.velocity = Vector3.forward * 300;
		}
	}

	private void OnCollisionEnter(Collision collision) {
		if(collision.collider.gameObject.name.Contains("Zombie") ||
		   collision.collider.gameObject.name.Contains("ZOMBIE") ||
		   collision.collider.gameObject.name.Contains("GameOver")  ||
		   collision.collider.gameObject.name.Contains("Container_Collider") ||
		   collision.collider.gameObject.name.Contains("BuildingCollider") ||
		   collision.collider.gameObject.name.Contains("Trash")
		   )
		{
			print("GameObject RigidBody Velocity: " + gameObject.rigidbody.velocity.z);
			if(!showingBlood) {
				showingBlood = true;
				StartCoroutine(ShowBlood());
			}
			
			sound1.audio.PlayOneShot(sound,0.35f);
			// Under boost or shield a hit costs no speed; it only ends the game if the car was
			// already at 25 or less.
			if (isBoosted || gadget_shield)
			{
				Instantiate(blood, collision.transform.position, Quaternion.identity);
				if (gameObject.rigidbody.velocity.z <= 25f)
				{
					// torque*400 is 200000 at torque 500, or 80000 if an earlier hit left torque
					// at 200.
					BackLeftWheel.brakeTorque = torque * 400f;
					BackRightWheel.brakeTorque = torque * 400f;
					horda.GetComponent<HordaController>().Catch();
					gameManager.GetComponent<GameManager>().gameOver = true;
					// Adds full alpha, so the damage screen turns opaque on a game-over hit.
					damageScreen.renderer.material.color += new Color (0f,0f,0f,1f);
					Invoke("MainMenu", 0.8f);
				}
			}
			else 
			{
				Instantiate(blood, collision.transform.position, Quaternion.identity);
				// An unshielded hit drops torque to 200 (100 per rear wheel). At 25 or less, the
				// brake therefore uses that 200 and gives 800 per wheel.
				slowedDown = true;
				slowSpeed -= 5;
				camera.GetComponent<CameraFollow>().MoveCam(1f);
				horda.transform.position += new Vector3(0, 0f , 0.5f);
				torque = 200f;
				if (gameObject.rigidbody.velocity.z <= 25f)
				{
					BackLeftWheel.brakeTorque = torque * 4f;
					BackRightWheel.brakeTorque = torque * 4f;
					horda.GetComponent<HordaController>().Catch();
					gameManager.GetComponent<GameManager>().gameOver = true;
					Invoke("MainMenu", 0.8f);
				}
				// Each hit adds a quarter of alpha, so four hits within 3 s make the screen opaque
				// until HideBloodSplash clears it.
				damageScreen.renderer.material.color += new Color (0f,0f,0f,0.25f);
				StartCoroutine(HideBloodSplash());
				StartCoroutine(Wait(collision));
			}

			// Only a zombie hit is destroyed 1.8 s later; containers, trash, buildings and the
			// game-over collider stay in place.
			if ((collision.collider.gameObject.name.Contains("Zombie") || collision.collider.gameObject.name.Contains("ZOMBIE")) && !collision.collider.gameObject.name.Contains("Container") && !collision.collider.gameObject.name.Contains("Trash"))
			{
				StartCoroutine(DestroyZombie(collision));
			}
		}
	}
	
	/// <summary>
	/// The first timer to finish clears the slow state and resets slowSpeed to 35 and camB to 16.
	/// Later timers from the same run of hits find slowedDown false and skip that part, unless a
	/// newer hit set it again.
	/// </summary>
	IEnumerator Wait(Collision collision)
	{
		yield return new WaitForSeconds(7f);
		print("Llego");
		if (slowedDown)
		{
			justHit = false;
			slowedDown = false;
			slowSpeed = 35f;
			camera.GetComponent<CameraFollow>().camB = 16f;
		}
		// Each hit's own timer undoes that hit's 0.5 horde advance.
		horda.transform.position += new Vector3(0, 0f , -0.5f);
	}
	
	IEnumerator HideBloodSplash()
	{
		yield return new WaitForSeconds(3f);
		damageScreen.renderer.material.color = new Color (1f,1f,1f,0f);
	}
	
	IEnumerator WaitContainer()
	{
		yield return new WaitForSeconds(7f);
		print("Llego");
		if (slowedDown)
		{
			justHit = false;
			slowedDown = false;
			slowSpeed = 35f;
			camera.GetComponent<CameraFollow>().camB = 16f;
		}
		horda.transform.position += new Vector3(0, 0f , -0.5f);
	}
	
	/// <summary>
	/// Destroys the parent of the hit transform, so the whole zombie goes and not just its
	/// collider. The null check covers a zombie already destroyed within the 1.8 s.
	/// </summary>
	IEnumerator DestroyZombie(Collision collision)
	{
		yield return new WaitForSeconds(1.8f);
		if (collision.collider != null)
		{
			Destroy(collision.transform.parent.gameObject);
		}
	}

	private void OnTriggerEnter(Collider collider1){
		// A pickup is ignored while a boost runs: it stays in place and the 4 s timer is not
		// restarted.
		if (collider1.gameObject.name.Equals("Boost"))
		{
			if (!isBoosted)
			{
				isBoosted = true;
				camera.GetComponent<CameraFollow>().camB = 18;
				GameObject.Find("ParticleBoost").particleSystem.enableEmission = true;
				steerAngle = 5;
				maxRotation = 5;
				StartCoroutine(WaitBoost());
				Destroy(collider1.gameObject);
			}
		}
		// This branch works like an unshielded hit, but with a larger camera move (2.5), braking
		// of 8000 per wheel and no damage screen. Only boost makes the car ignore it.
		if (collider1.gameObject.name.Equals("Container_Triggers")) 
		{
			if (!isBoosted)
			{
				print("TriggerContainer");
				slowedDown = true;
				slowSpeed -= 5;
				camera.GetComponent<CameraFollow>().MoveCam(2.5f);
				horda.transform.position += new Vector3(0, 0f , 0.5f);
				torque = 200f;
				if (gameObject.rigidbody.velocity.z <= 25f)
				{
					BackLeftWheel.brakeTorque = torque * 40f;
					BackRightWheel.brakeTorque = torque * 40f;
					horda.GetComponent<HordaController>().Catch();
					gameManager.GetComponent<GameManager>().gameOver = true;
					Invoke("MainMenu", 0.8f);
				}
				if(!showingBlood) {
					showingBlood = true;
					StartCoroutine(ShowBlood());
				}
				
				StartCoroutine(WaitContainer());
			}
		}
	}
	
	/// <summary>
	/// Ends the boost after 4 s: camera back to 16, particles off, steering limits set to 10.
	/// </summary>
	IEnumerator WaitBoost()
	{
		yield return new WaitForSeconds(4f);
		isBoosted = false;
		camera.GetComponent<CameraFollow>().camB = 16f;
		GameObject.Find("ParticleBoost").particleSystem.enableEmission = false;
		steerAngle = 10;
		maxRotation = 10;
	}
	
	/// <summary>
	/// Shows the splash for one second, then clears showingBlood so a later hit can show it again.
	/// </summary>
	IEnumerator ShowBlood() {
		screenBlood.renderer.enabled = true;
		yield return new WaitForSeconds(1f);
		screenBlood.renderer.enabled = false;
		showingBlood = false;
	}
	
	/// <summary>
	/// Called by name through Invoke, so renaming it stops the delayed game over.
	/// </summary>
	void MainMenu() {
		gameManager.GetComponent<GameManager>().GameOver();
	}
	
	public void ChangeState(int state) {
		gameState = state;
	}
	
	public void Shoot() {
		if (gameState == 0) 
		{
			sound1.audio.PlayOneShot(shot,0.35f);
			bulletCar = Instantiate(bullet, weapons.position + new Vector3(0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar.rigidbody.velocity = Vector3.forward * 200;		
			bulletCar2 = Instantiate(bullet, weapons.position + new Vector3(-0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar2.rigidbody.velocity = Vector3.forward * 200;		
		}
	}
	
	/// <summary>
	/// As an iterator it runs only through StartCoroutine. It then fires five pairs 0.05 s apart,
	/// ten bullets in about 0.2 s, and checks gameState once at the start.
	/// </summary>
	public IEnumerator ShootGatlin() {
		if (gameState == 0) 
		{
			sound1.audio.PlayOneShot(shot,0.35f);
			bulletCar = Instantiate(bullet, weapons.position + new Vector3(0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar.rigidbody.velocity = Vector3.forward * 200;
			bulletCar2 = Instantiate(bullet, weapons.position + new Vector3(-0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar2.rigidbody.velocity = Vector3.forward * 200;
			yield return new WaitForSeconds(0.05f);
			sound1.audio.PlayOneShot(shot,0.35f);
			bulletCar = Instantiate(bullet, weapons.position + new Vector3(0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar.rigidbody.velocity = Vector3.forward * 200;
			bulletCar2 = Instantiate(bullet, weapons.position + new Vector3(-0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar2.rigidbody.velocity = Vector3.forward * 200;
			yield return new WaitForSeconds(0.05f);
			sound1.audio.PlayOneShot(shot,0.35f);
			bulletCar = Instantiate(bullet, weapons.position + new Vector3(0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar.rigidbody.velocity = Vector3.forward * 200;
			bulletCar2 = Instantiate(bullet, weapons.position + new Vector3(-0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar2.rigidbody.velocity = Vector3.forward * 200;
			yield return new WaitForSeconds(0.05f);
			sound1.audio.PlayOneShot(shot,0.35f);
			bulletCar = Instantiate(bullet, weapons.position + new Vector3(0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar.rigidbody.velocity = Vector3.forward * 200;
			bulletCar2 = Instantiate(bullet, weapons.position + new Vector3(-0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar2.rigidbody.velocity = Vector3.forward * 200;
			yield return new WaitForSeconds(0.05f);
			sound1.audio.PlayOneShot(shot,0.35f);
			bulletCar = Instantiate(bullet, weapons.position + new Vector3(0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar.rigidbody.velocity = Vector3.forward * 200;
			bulletCar2 = Instantiate(bullet, weapons.position + new Vector3(-0.9f, 0f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar2.rigidbody.velocity = Vector3.forward * 200;
		}
	}
	
	/// <summary>
	/// Fires one centred bullet raised 0.1, then locks out further shots for 1 s through justShoot;
	/// calls during that time do nothing. It also runs only through StartCoroutine.
	/// </summary>
	public IEnumerator ShootFireBall() {
		if (gameState == 0 && !justShoot)
		{
			sound1.audio.PlayOneShot(shot,0.35f);
			bulletCar = Instantiate(bullet, weapons.position + new Vector3(0f, 0.1f , 3), new Quaternion(0,0,0,0)) as GameObject;
			bulletCar.rigidbody.velocity = Vector3.forward * 200;
			justShoot = true;
			yield return new WaitForSeconds(1f);
			justShoot = false;
		}
	}
}
