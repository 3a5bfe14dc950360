/*
 * Controls one zombie's health, movement and death. Each frame while alive, it measures the
 * distance to PlayerCar and reads GameManager's flags. It then chases within 30 units, walks on
 * within 70, or backs off while turnaround is active; the mesh appears within 200. Gadget and beam
 * flags kill it outright within fixed ranges, and collisions with named bullets remove health. At
 * 0 health it pays its coins through GameManager.ScoreUp and destroys its parent. Movement is
 * applied to the parent transform, so this component sits on a child object.
 */
using UnityEngine;

public class Zombie : MonoBehaviour
{
	/// <summary>
	/// Start sizes the health bar to health/100 in x, so a health of 100 gives a bar of width 1.
	/// </summary>
	public float health;
	public bool gadget_explode;
	public bool gadget_turnaround;

	public GameObject healthBar;
	public GameObject gameManager;
	public GameObject zombieInstance;
	public Transform zombieTransform;
	public GameObject blood;
	public GameObject car;

	/// <summary>
	/// Set by TurnOffHealth. Once true the zombie stops moving and its mesh is no longer shown, but
	/// the kill checks still run.
	/// </summary>
	public bool healthOff;
	public bool turnActive;
	public bool enteredTrigger;

	public bool flame_ray;
	public bool laser_beam;

	/// <summary>
	/// Passed to ScoreUp on death, which multiplies it by 10.
	/// </summary>
	public int coins = 1;
	// Use this for initialization
	void Start ()
	{
		flame_ray = false;
		laser_beam = false;
		zombieTransform = transform;
		car = GameObject.Find ("PlayerCar");
		gameManager = GameObject.Find ("Game Manager");

		healthBar.transform.localScale = new Vector3 (health / 100, 0.5f, 0.025f);
		// The mesh starts hidden and is shown once the car comes within 200 units.
		zombieInstance.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
	}

	void FixedUpdate ()
	{ 
	}

	// Update is called once per frame
	void Update ()
	{
		if (health > 0) {

			// Stored for OnTriggerEnter, which runs outside Update.
			turnActive = gameManager.GetComponent<GameManager>().turnaroundActive;

			float distance = (transform.position - car.transform.position).magnitude;

			// Chase: the parent moves 5 units per second toward the car. Only the x and z parts of
			// the world direction are used, applied as a Translate along the parent's own axes, so
			// height does not change.
			if (distance < 30 && gameManager.GetComponent<GameManager> ().turnaroundActive == false && gameManager.GetComponent<GameManager> ().paused == false && healthOff == false) {

				healthBar.renderer.enabled = true;
				zombieInstance.transform.LookAt (car.transform);
				zombieTransform.parent.transform.Translate ( (car.transform.position - transform.position).normalized.x * Time.deltaTime * 5 , 0.0f ,(car.transform.position - transform.position).normalized.z * Time.deltaTime * 5);
			} else {
				// Between 30 and 70 units, with turnaround off and the game not paused, the parent
				// moves 14 units per second along its local -z.
				if (distance < 70 && gameManager.GetComponent<GameManager> ().turnaroundActive == false && gameManager.GetComponent<GameManager> ().paused == false && healthOff == false) {
					healthBar.renderer.enabled = true;
					zombieTransform.parent.transform.Translate (0, 0, -14 * Time.deltaTime);

				} else {
					// With turnaround on, any zombie within 70 units moves the opposite way at the
					// same speed. Beyond 70, or while paused, it stands still.
					if (distance < 70 && gameManager.GetComponent<GameManager> ().turnaroundActive == true && gameManager.GetComponent<GameManager> ().paused == false && healthOff == false) {
						healthBar.renderer.enabled = true;
						zombieTransform.parent.transform.Translate (0, 0, 14 * Time.deltaTime);
				
					}
				}
			}




			// Shows the parent's first skinned mesh. Beyond 200 units or with healthOff, only the
			// bar is hidden and the mesh stays as it was.
			if (distance < 200 && healthOff == false) {
				zombieTransform.parent.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
			} else {
				healthBar.renderer.enabled = false;
			}
	

			// Instant kills: explode within 10 units, flame within 20, laser within 40. Each
			// spawns blood, and the death is handled below in the same frame.
			if (distance <= 10 && gameManager.GetComponent<GameManager> ().explodeActive == true) {
				health = 0;
				Instantiate (blood, transform.position, Quaternion.identity);
			}

			if (distance <= 20 && flame_ray == true) {
				health = 0;
				Instantiate (blood, transform.position, Quaternion.identity);
			}
			if (distance <= 40 && laser_beam == true) {
				health = 0;
				Instantiate (blood, transform.position, Quaternion.identity);
			}


		}
        
		// Also reached when a collision set health to 0. Destroy takes effect after the frame, so
		// this Update does not run again once the parent is gone.
		if (health <= 0) {
			gameManager.GetComponent<GameManager> ().ScoreUp (coins);

			Destroy (healthBar);
						
			Destroy (transform.parent.gameObject);
					
		}

		// Only the object named Zombie_Behaviour keeps its model 3 units below itself every frame.
		if (name.Equals("Zombie_Behaviour")) {
			zombieInstance.transform.position = transform.position - new Vector3 (0, 3, 0);
		}
	
	}




	void OnCollisionEnter (Collision collision)
	{       

		// Plain bullets take 5; plasma, rail and fireball bullets (named Bullet_...) take their own.
		if (collision.collider.gameObject.name.Contains ("Bullet") && !collision.collider.gameObject.name.Contains ("Bullet_")) {
			print ("Le dio!!!");
			health -= 5; 
			
			// Each hit plays Shot and then queues Walk. The bar shrinks by a fixed 0.05 whatever
			// the damage.
			zombieInstance.animation.CrossFade("Shot");
			zombieInstance.animation.CrossFadeQueued("Walk");
			healthBar.transform.localScale -= new Vector3 (0.05f, 0, 0);
		}
		// Plasma bullets take 10, rail 15 and fireball 8.
		if (collision.collider.gameObject.name.Contains ("Bullet_Plasma")) {
			print ("Le dio!!!");
			health -= 10; 

			zombieInstance.animation.CrossFade("Shot");
			zombieInstance.animation.CrossFadeQueued("Walk");
			healthBar.transform.localScale -= new Vector3 (0.05f, 0, 0);
		}
		if (collision.collider.gameObject.name.Contains ("Bullet_Rail")) {
			print ("Le dio!!!");
			health -= 15; 

			zombieInstance.animation.CrossFade("Shot");
			zombieInstance.animation.CrossFadeQueued("Walk");
			healthBar.transform.localScale -= new Vector3 (0.05f, 0, 0);
		}

		if (collision.collider.gameObject.name.Contains ("Bullet_Fireball")) {
			print ("Le dio!!!");
			health -= 8; 

			zombieInstance.animation.CrossFade("Shot");
			zombieInstance.animation.CrossFadeQueued("Walk");
			healthBar.transform.localScale -= new Vector3 (0.05f, 0, 0);
		
		} else if (collision.collider.gameObject.name.Contains ("Container") || collision.collider.gameObject.name.Contains ("Trash")) {
			// This else chain belongs to the fireball test. A container or trash kills outright,
			// and any other name containing Collider stops the animation and plays Crash.
			health = 0;

		} else if (collision.collider.gameObject.name.Contains ("Collider")) {

			print ("Entro");
			zombieInstance.animation.Stop ();
			zombieInstance.animation.Play ("Crash");
		} 
		
	}
	
	/// <summary>
	/// enteredTrigger is set for any trigger. Only the trigger named TriggerZombies, kept 10 units
	/// ahead of the car, turns the model 180°, and only if turnaround was active at the last
	/// Update.
	/// </summary>
	void OnTriggerEnter(Collider collider1){
		enteredTrigger = true;
		if (collider1.name.Equals ("TriggerZombies") && turnActive == true) {
			print ("Rotar Zombie");
			zombieInstance.transform.Rotate(0,180,0);	

		}else if (collider1.name.Equals ("TriggerZombies") && turnActive == false) {
			print ("Rotar Zombie");
			
		}
	}

	/// <summary>
	/// Public hook that stops this zombie's movement and hides it from the 200-unit visibility
	/// check.
	/// </summary>
	public void TurnOffHealth(){
		healthOff = true;
	}

}
