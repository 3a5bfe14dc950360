/*
 * Runs one play session. On start it reads gadget counts and the selected vehicle from the shared
 * Inventory, turns on that vehicle's model, shifts the gun mount to fit it and gives PlayerCar the
 * matching shield. The gadgets cannot overlap: each Activate method spends a charge, raises a flag
 * that PlayerCar and Zombie read, and schedules its Deactivate method with Invoke. Zombies report
 * kills through ScoreUp, which copies the total into the Score component. GameOver swaps the HUD
 * for the results panel and banks the score as money, and ChangeState forwards pause state to
 * PlayerCar and Guns.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	public int score;

	public GameObject gui_score;
	public GameObject gui_distance;

	public GameObject scoreManager;

	public GameObject zombieFlaco;
	public GameObject zombieGordo;
	public GameObject zombieNormal;

	public GameObject car;


	/// <summary>
	/// At most one of these is true at a time, because every Activate method requires all three to
	/// be false. Zombie polls explodeActive and turnaroundActive every frame.
	/// </summary>
	public bool explodeActive;
	public bool shieldActive;
	public bool turnaroundActive;

	/// <summary>
	/// Remaining charges. Start loads the explode and shield counts from Inventory. Shield and
	/// explode activations also report the use to Inventory, while turnaround only changes the
	/// local count.
	/// </summary>
	public int explodeCount;	
	public int shieldCount;
	public int turnaroundCount;

	public GameObject goBackground;
	public GameObject goScore;
	public GameObject goDistance;
	public GameObject goDice;
	public GameObject goRestart;
	public GameObject zombies;

	public bool gameOver;
	public bool paused;
	public int gun;

	public GameObject dodge;
	public GameObject taxi;
	public GameObject van;
	public GameObject mini;
	public GameObject bus;
	public GameObject tank;

	public TextMesh distanceText;
	public TextMesh coinsText;

	public GameObject guns;
	public AudioClip coins;

	public GameObject shieldDodge;
	public GameObject shieldMini;
	public GameObject shieldTaxi;
	public GameObject shieldBus;
	public GameObject shieldTanque;
	public GameObject shieldVan;

	public GameObject gui_shoot;
	public GameObject gui_special;

	// Use this for initialization
	void Start () {

		//Carga la cantidad de Gadgets
		explodeCount = Inventory.sharedInventory().GetGadgetCount((int)Gadgets.EXPLODE);
		shieldCount = Inventory.sharedInventory().GetGadgetCount((int)Gadgets.SHIELD);

		// The counts are written as text onto the scene objects named Gadget_Number_1 and
		// Gadget_Number_3.
		GameObject.Find("Gadget_Number_1").GetComponent<TextMesh>().text = "" + explodeCount;
		GameObject.Find("Gadget_Number_3").GetComponent<TextMesh>().text = "" + shieldCount;

		//Carga el vehiculo actual

		Hashtable currentVehicle= Inventory.sharedInventory().GetCurrentVehicleData();
		print("Current Vehicle: "+(string)currentVehicle["prefabName"]);
		// Chooses by the prefab name stored in the vehicle data. A name outside these six cases
		// activates no vehicle and leaves PlayerCar's shield unassigned. Offsets are added to the
		// gun mount's local position: the Bus raises it by 1 unit, while Taxi and MiniCooper keep
		// it where it was placed.
		switch((string)currentVehicle["prefabName"]){
		
		case "Dodge":
			
			dodge.SetActive(true);
			guns.transform.localPosition+=new Vector3(0,-0.35f,-0.6f);
			car.GetComponent<PlayerCar>().shield=shieldDodge;
			
			break;
			
		case "Taxi":
			
			taxi.SetActive(true);
			car.GetComponent<PlayerCar>().shield=shieldTaxi;
			break;
			
		case "Van":
			
			van.SetActive(true);
			guns.transform.localPosition+=new Vector3(0,0.6f,0.6f);
			car.GetComponent<PlayerCar>().shield=shieldVan;
			break;
			
		case "MiniCooper":
			
			mini.SetActive(true);
			car.GetComponent<PlayerCar>().shield=shieldMini;
			break;
			
		case "Bus":
			
			bus.SetActive(true);
			guns.transform.localPosition+=new Vector3(0,1f,0);
			car.GetComponent<PlayerCar>().shield=shieldBus;
			break;
			
		case "Tank":
			
			tank.SetActive(true);
			guns.transform.localPosition+=new Vector3(0,1.2f,0);
			car.GetComponent<PlayerCar>().shield=shieldTanque;
			break;	
		}
		
		//Incia el score
		score = 0;
		
		//Desactiva los Gadgets
		explodeActive = false;
		shieldActive = false;
		turnaroundActive = false;


	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Adds a single point, plays the coin sound and copies the new total into the Score component
	/// on scoreManager.
	/// </summary>
	public void ScoreUp(){
		car.GetComponent<PlayerCar>().sound1.audio.PlayOneShot(coins,0.85f);
		score++;
		scoreManager.GetComponent<Score>().score = score;
	}

	/// <summary>
	/// Weighted version, called by Zombie on death. Each coin is worth 10, so a zombie with coins =
	/// 1 adds 10 and one with 3 adds 30.
	/// </summary>
	public void ScoreUp(int amount){
		car.GetComponent<PlayerCar>().sound1.audio.PlayOneShot(coins,0.85f);
		score+=amount*10;
		scoreManager.GetComponent<Score>().score = score;
	}
	
	/// <summary>
	/// Acts only when a charge remains and no gadget is active. Otherwise the call does nothing and
	/// nothing is spent.
	/// </summary>
	public void ActivateGadgetShield(){
		//Si shield es mayor o igual a 1 y la variable shieldActive es falsa..
		if(shieldCount>=1 && shieldActive==false && explodeActive==false && turnaroundActive==false){
			//Consumir Shield
			shieldCount--;
			Inventory.sharedInventory().useGadget((int)Gadgets.SHIELD);
			shieldActive = true;
			car.GetComponent<PlayerCar>().gadget_shield = true;
			// Invoke uses scaled time, so while Pause holds Time.timeScale at 0 the 10-second
			// shield does not run out.
			Invoke("DeactivateShield", 10f);

		}
	}
	
	/// <summary>
	/// Same guard as the shield. While explodeActive is set, Zombie also kills any zombie within 10
	/// units of the car.
	/// </summary>
	public void ActivateGadgetExplode(){
		//Si explode es mayor o igual a 1 y la variable explodeActive es falsa..
		if(explodeCount >= 1 && explodeActive == false && shieldActive==false && turnaroundActive==false){
			//Consumir Explode
			explodeCount--;
			Inventory.sharedInventory().useGadget((int)Gadgets.EXPLODE);
			explodeActive = true;
			
			car.GetComponent<PlayerCar>().gadget_explode = true;
			// Each zombie reference may be unset or already destroyed, so it is checked before its
			// Zombie component is flagged.
			if (zombieFlaco) zombieFlaco.GetComponent<Zombie> ().gadget_explode = true;
			if (zombieGordo) zombieGordo.GetComponent<Zombie> ().gadget_explode = true;
			if (zombieNormal) zombieNormal.GetComponent<Zombie> ().gadget_explode = true;

			Invoke("DeactivateExplode", 6f);

		}
	}
	
	/// <summary>
	/// Lasts 8 seconds. While it is active, zombies within 70 units walk the opposite way and can
	/// be turned around by the TriggerZombies trigger.
	/// </summary>
	public void ActivateGadgetTurnaround()
	{
		//Si turnaround es mayor o igual a 1 y la variable turnaroundActive es falsa..
		if(turnaroundCount >= 1 && turnaroundActive == false && explodeActive==false && shieldActive==false){
			//Consumir Turnaround
			turnaroundCount--;
			turnaroundActive = true;
			Invoke("DeactivateTurnaround", 8f);
		}
	}
	
	public void DeactivateShield()
	{
		shieldActive = false;
		car.GetComponent<PlayerCar>().gadget_shield = false;
	}
	
	/// <summary>
	/// Clears the same four flags that activation set, again skipping any zombie reference that is
	/// gone.
	/// </summary>
	public void DeactivateExplode()
	{
		explodeActive = false;
		
		car.GetComponent<PlayerCar>().gadget_explode = false;
		if (zombieFlaco) zombieFlaco.GetComponent<Zombie> ().gadget_explode = false;
		if (zombieGordo) zombieGordo.GetComponent<Zombie> ().gadget_explode = false;
		if (zombieNormal) zombieNormal.GetComponent<Zombie> ().gadget_explode = false;
	}
	
	public void DeactivateTurnaround()
	{
		turnaroundActive = false;
	}
	
	/// <summary>
	/// Disables the colliders of the shoot and special buttons so they stop receiving clicks, hides
	/// both HUD texts, then shows the results panel and enables its two buttons.
	/// </summary>
	public void GameOver(){
		
		gui_special.collider.enabled = false;
		gui_shoot.collider.enabled = false;
		gui_distance.guiText.enabled = false;
		gui_score.guiText.enabled = false;
		
		goBackground.SetActive(true);

		goDice.collider.enabled = true;
		goRestart.collider.enabled = true;
		// The distance comes from the GUI_Car component on goDistance, and the coin figure shown
		// equals the score.
		distanceText.text = goDistance.GetComponent<GUI_Car>().GetDistance()+" M";
		coinsText.text = "$"+score;

		// The whole score is added as money, then the inventory is synchronized.
		Inventory.sharedInventory().AddMoney(score);
		Inventory.sharedInventory().Synchronize();
	}

	/// <summary>
	/// 1 pauses and 0 resumes. Any other value leaves paused unchanged but is still passed to
	/// PlayerCar and Guns. Guns stores it as gameState and fires only while it is 0.
	/// </summary>
	public void ChangeState(int state){
		if(state == 1){
			paused = true;

		}else if(state == 0){
			paused = false;
		}

		car.GetComponent<PlayerCar>().ChangeState(state);
		gui_shoot.GetComponent<Guns>().ChangeState(state);
	}
}
