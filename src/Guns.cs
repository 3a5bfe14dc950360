/*
 * Fires the weapon currently selected in the inventory. Start maps the weapon's prefab name to
 * currentGun 1 to 6 and activates guns[currentGun - 1]; that same offset picks the entries in
 * bullets and gunHoles. A click on this object's collider starts the matching coroutine; for the
 * plasma gun, pressing starts charging and releasing fires. justShoot works as a cooldown for
 * several weapons and, together with isFlame or isLaser, tells Update to raycast the beam weapons
 * each frame. GameManager.ChangeState sets gameState, and a weapon starts firing only while it is
 * 0.
 */
using UnityEngine;
using System.Collections;

public class Guns : MonoBehaviour {
	public GameObject[] guns; // Este array contiene los prefabs de cada arma puesta en el carro
	public GameObject[] gunHoles; //Este es el array de los lugares donde salen las balas de las armas
	public int currentGun; //Esta variable escoge la pistola que se esta usando
	public GameObject[] bullets; //Este es el array que van a tener las balas de cada pistola
	public GameObject bulletCar; //Este el la variable en la que se almacena la bala que se crea
	public GameObject sound;
	
	public AudioClip[] shot; 

	public GameManager gameManager;

	/// <summary>
	/// Busy flag. The fireball and railgun set it for their cooldowns, and the flamethrower and
	/// laser set it for their whole burst. Those four will not start while it is set; the gatling
	/// ignores it.
	/// </summary>
	public bool justShoot;

	public bool isFlame;
	public bool isPlasma;
	/// <summary>
	/// Seconds of charge held. Update grows it while isPlasma is set, sets it back to 3 once it
	/// passes 3, and each plasma shot resets it to 0.
	/// </summary>
	public float plasmaCharge;
	public bool isLaser;

	/// <summary>
	/// 0 means playing; GameManager passes 1 while paused.
	/// </summary>
	public int gameState;

	public GameObject laser;

	// Use this for initialization
	void Start () {

		// Requires a scene object named exactly Game Manager.
		gameManager = GameObject.Find ("Game Manager").GetComponent<GameManager> ();

		Hashtable currentWeapon= Inventory.sharedInventory().GetCurrentWeaponData();
		print("AAAAAAAAAA"+(string)currentWeapon["prefabName"]);
		// An unlisted prefab name leaves currentGun at its existing value. The next switch then
		// enables no gun unless that value is between 1 and 6.
		switch ((string)currentWeapon ["prefabName"]) {
		
		case "GatlingGun":
			
			currentGun=1;
			break;
			
		case "FireBall":
			
			currentGun=2;
			break;
			
		case "LanzaLlamas":
			
			currentGun=3;
			break;
		case "PlasmaGun":
			
			currentGun=4;
			break;
			
		case "RailGun":
			
			currentGun=5;
			break;
			
		case "RayoLaser":
			
			currentGun=6;
			break;
		}
		print("Current Gun: "+currentGun);
		switch (currentGun) {

		case 1:

			guns [0].gameObject.SetActive (true);
			break;

		case 2:

			guns [1].gameObject.SetActive (true);
			break;

		case 3:

			guns [2].gameObject.SetActive (true);
			// The flamethrower and plasma effects start with emission off. It is switched on only
			// while firing or charging.
			guns[2].GetComponentInChildren<ParticleSystem>().enableEmission = false;
			break;

		case 4:

			guns [3].gameObject.SetActive (true);
			guns[3].GetComponentInChildren<ParticleSystem>().enableEmission = false;
			break;

		case 5:

			guns [4].gameObject.SetActive (true);
			break;

		case 6:

			guns [5].gameObject.SetActive (true);
			break;
		}

	}
	// Update is called once per frame
	void Update () {

		// While the flamethrower burst runs, a 90-unit ray from its gun hole flags the first thing
		// it hits with flame_ray, if that object's name contains Zombie. Zombie turns that flag
		// into a kill only within 20 units of the car.
		if(justShoot && isFlame){
			Debug.DrawRay (gunHoles[2].transform.position, gunHoles [2].transform.forward * 100, Color.green);
			RaycastHit hit;
			if(Physics.Raycast(gunHoles[2].transform.position, gunHoles [2].transform.forward, out hit, 90)){
				if(hit.collider.gameObject.name.Contains("Zombie")){
					hit.collider.gameObject.GetComponent<Zombie>().flame_ray = true;
				}
			}
		}else if(justShoot && isLaser){
			// The laser works the same way from gunHoles[5], setting laser_beam. Zombie turns that
			// flag into a kill within 40 units.
			Debug.DrawRay (gunHoles[5].transform.position, gunHoles [5].transform.forward * 100, Color.green);
			RaycastHit hit;
			if(Physics.Raycast(gunHoles[5].transform.position, gunHoles [5].transform.forward, out hit, 90)){
				if(hit.collider.gameObject.name.Contains("Zombie")){
					hit.collider.gameObject.GetComponent<Zombie>().laser_beam = true;
				}
			}
		}else if(isPlasma){
			// Charge grows only while neither beam branch is running. At 60 fps each frame adds
			// about 0.017, so the charge reaches 3 after roughly three seconds held.
			if(plasmaCharge>3){
				plasmaCharge =3;
			}else{
				plasmaCharge += Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Starts the current weapon's coroutine; each coroutine checks gameState itself.
	/// </summary>
	void OnMouseDown(){

		switch (currentGun) {
		case 1:
			StartCoroutine(ShootGatlin());
			break;
			
		case 2:
			StartCoroutine(ShootFireBall());
			break;
			
		case 3:
			StartCoroutine(ShootFlamethrower());
			break;
			
		case 4:
			StartCoroutine(ChargePlasmaGun());
			break;
			
		case 5:
			StartCoroutine(ShootRailGun());
			break;
			
		case 6:
			StartCoroutine(ShootLaserBeam());
			break;
		}
	}
	/// <summary>
	/// Only the plasma gun reacts to the release.
	/// </summary>
	void OnMouseUp(){
		switch (currentGun){
		case 4:
			StartCoroutine(ShootPlasmaGun());
			break;
		}
	}

	/// <summary>
	/// Fires seven bullets 0.05 s apart at speed 200 along the gun hole's forward; each bullet
	/// keeps only the gun hole's yaw. The sound plays once per burst. With no justShoot check,
	/// every click starts a new burst beside any that are still running.
	/// </summary>
	public IEnumerator ShootGatlin(){
		Debug.Log("GATLING");
		if (gameState == 0) {
			sound.audio.PlayOneShot (shot [0], .35f);
			bulletCar = (GameObject)Instantiate (bullets [0], gunHoles [0].transform.position, Quaternion.Euler (0, gunHoles [0].transform.eulerAngles.y, 0));
			bulletCar.rigidbody.velocity = gunHoles [0].transform.forward * 200;

			yield return new WaitForSeconds (.05f);
			bulletCar = (GameObject)Instantiate (bullets [0], gunHoles [0].transform.position, Quaternion.Euler (0, gunHoles [0].transform.eulerAngles.y, 0));
			bulletCar.rigidbody.velocity = gunHoles [0].transform.forward * 200;

			yield return new WaitForSeconds (.05f);
			bulletCar = (GameObject)Instantiate (bullets [0], gunHoles [0].transform.position, Quaternion.Euler (0, gunHoles [0].transform.eulerAngles.y, 0));
			bulletCar.rigidbody.velocity = gunHoles [0].transform.forward * 200;
			
			yield return new WaitForSeconds (.05f);
			bulletCar = (GameObject)Instantiate (bullets [0], gunHoles [0].transform.position, Quaternion.Euler (0, gunHoles [0].transform.eulerAngles.y, 0));
			bulletCar.rigidbody.velocity = gunHoles [0].transform.forward * 200;
			
			yield return new WaitForSeconds (.05f);
			bulletCar = (GameObject)Instantiate (bullets [0], gunHoles [0].transform.position, Quaternion.Euler (0, gunHoles [0].transform.eulerAngles.y, 0));
			bulletCar.rigidbody.velocity = gunHoles [0].transform.forward * 200;
			
			yield return new WaitForSeconds (.05f);
			bulletCar = (GameObject)Instantiate (bullets [0], gunHoles [0].transform.position, Quaternion.Euler (0, gunHoles [0].transform.eulerAngles.y, 0));
			bulletCar.rigidbody.velocity = gunHoles [0].transform.forward * 200;
			
			yield return new WaitForSeconds (.05f);
			bulletCar = (GameObject)Instantiate (bullets [0], gunHoles [0].transform.position, Quaternion.Euler (0, gunHoles [0].transform.eulerAngles.y, 0));
			bulletCar.rigidbody.velocity = gunHoles [0].transform.forward * 200;
			
			yield return new WaitForSeconds (.05f);
		}
	}

	public IEnumerator ShootFireBall(){
		Debug.Log("FIREBALL");
		// Fires three fireballs: one straight ahead at 200, and two starting 2 units to each side
		// with velocity (forward ± 0.5 sideways) × 100. It then blocks further clicks for 0.18 s.
		if (gameState == 0 && justShoot == false) {
			sound.audio.PlayOneShot (shot [0], .35f);
			bulletCar = (GameObject)Instantiate (bullets [1], gunHoles [1].transform.position, new Quaternion (0, 0, 0, 0));
			bulletCar.rigidbody.velocity = gunHoles [1].transform.forward * 200;

		
			bulletCar = (GameObject)Instantiate (bullets [1], gunHoles [1].transform.position + Vector3.left * 2, new Quaternion (0, 0, 0, 0));
			bulletCar.rigidbody.velocity = (gunHoles [1].transform.forward + Vector3.left * .5f) * 100;

			bulletCar = (GameObject)Instantiate (bullets [1], gunHoles [1].transform.position + Vector3.right * 2, new Quaternion (0, 0, 0, 0));
			bulletCar.rigidbody.velocity = (gunHoles [1].transform.forward + Vector3.right * .5f) * 100;

			justShoot = true;
			yield return new WaitForSeconds (.18f);
			justShoot = false;
		}
	}

	public IEnumerator ShootFlamethrower(){
		Debug.Log("FLAMETHROWER");

		// Keeps the flame effect and the Update raycast on for 6 s. For that time justShoot blocks
		// every weapon routine that checks it.
		if (gameState == 0 && justShoot == false) {
			isFlame = true;
			guns[2].GetComponentInChildren<ParticleSystem>().enableEmission = true;
			justShoot = true;
			yield return new WaitForSeconds (6f);
			justShoot = false;
			guns[2].GetComponentInChildren<ParticleSystem>().enableEmission = false;
			isFlame = false;
		}
	}


	/// <summary>
	/// Setting isPlasma is what lets Update build up plasmaCharge.
	/// </summary>
	public IEnumerator ChargePlasmaGun(){
		// Charging begins a frame later, and like the other weapons not while paused.
		if (gameState != 0) yield break;
		yield return new WaitForSeconds (0.01f);
		guns[3].GetComponentInChildren<ParticleSystem>().enableEmission = true;
		isPlasma = true;
	}

	/// <summary>
	/// Fires with whatever charge has built up. The bullet's scale grows by charge/12 in x and by
	/// charge in z, so a full charge of 3 adds 0.25 and 3. It moves along world forward at 200, not
	/// along the gun hole, and the charge is then cleared.
	/// </summary>
	public IEnumerator ShootPlasmaGun(){
		if (gameState != 0) yield break;
		isPlasma = false;
		sound.audio.PlayOneShot (shot [0], .35f);
		guns[3].GetComponentInChildren<ParticleSystem>().enableEmission = false;
		bulletCar = (GameObject)Instantiate (bullets [3], gunHoles [3].transform.position, new Quaternion (0, 0, 0, 0));
		bulletCar.transform.localScale += new Vector3 ((plasmaCharge) / 12, 0,plasmaCharge);

		bulletCar.rigidbody.velocity = Vector3.forward * 200;

		plasmaCharge = 0;
		isPlasma = false;
		yield return new WaitForSeconds (.05f);
	}

	public IEnumerator ShootRailGun(){
		Debug.Log("RAILGUN");
		// Stretches the rail bullet by 3 along z, fires it along world forward at 200, then holds
		// a 0.2 s cooldown.
		if (gameState == 0 && justShoot == false) {
			sound.audio.PlayOneShot (shot [0], .35f);
			bulletCar = (GameObject)Instantiate (bullets [4], gunHoles [4].transform.position, new Quaternion (0, 0, 0, 0));
			bulletCar.transform.localScale +=new Vector3(0,0,3); 
			bulletCar.rigidbody.velocity = Vector3.forward * 200;
			
			justShoot = true;
			yield return new WaitForSeconds (.2f);
			justShoot = false;
		}
	}

	public IEnumerator ShootLaserBeam(){
		Debug.Log("LASER");

		// Shows the laser mesh for 7 s while Update raycasts from gunHoles[5]. justShoot stays set
		// for the same time.
		if (gameState == 0 && justShoot == false) {
			isLaser = true;
			laser.GetComponent<MeshRenderer>().enabled = true;
			Debug.Log("ENABLE LASER");
			justShoot = true;
			yield return new WaitForSeconds (7f);
			isLaser = false;
			laser.GetComponent<MeshRenderer>().enabled = false;
			justShoot = false;
			
		}
	}

	/// <summary>
	/// A routine that has already started keeps running after a pause, because gameState is checked
	/// only when a routine begins.
	/// </summary>
	public void ChangeState(int state){
		this.gameState = state;
	}
}
