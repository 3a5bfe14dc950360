/*
 * Drives several HUD elements and menu buttons from one script, choosing what to do by the
 * GameObject's name. Update measures how far car has moved along z from the PlayerCar position
 * recorded in Start, reads its forward speed, and writes whichever display the name selects. Score
 * labels read the score from the Game Manager. OnMouseDown turns a gadget_number of 1 to 3 into a
 * GameManager gadget activation and refreshes that gadget's count label; buttons named Dice or
 * Restart load a scene.
 */
using UnityEngine;

public class GUI_Car : MonoBehaviour {
	
	public GameObject car;
	public Vector3 car_pos;

	public int gadget_number; 
	public GameObject game_manager;
	
	public GameObject gadget1Num;
	public GameObject gadget2Num;
	public GameObject gadget3Num;
	
	public TextMesh score;
	
	public int distance; 
	void Start () {
		///// DATA
		distance = 0;
		
		game_manager = GameObject.Find("Game Manager");
		
		car_pos = GameObject.Find("PlayerCar").transform.position;
	}
	
	void Update () {
		// Only z counts, rounded up, so a car 56.2 ahead of the start gives 57.
		distance = Mathf.CeilToInt((car.transform.position - car_pos).z);
		
		float speed = car.rigidbody.velocity.z;

		
		///// GUI 
		if(name.Contains("Speed")) {
			gameObject.guiText.text = "Speed: " + speed*1000/1000;
		} else if(name.Equals("DistanceGO_m")) {
			// Integer arithmetic makes this a tenth of distance, truncated: 57 becomes 5700/1000 =
			// 5.
			GetComponent<TextMesh>().text = string.Empty + ((distance*100)/1000) + " M";
		}
		else if(name.Equals("Distance")) {
			gameObject.guiText.text = string.Empty + ((distance*100)/1000) + " M";
		}
		else if(name.Equals("Sensitivity")) {
			gameObject.guiText.text = "Time Pressed: " + Input.acceleration.x*2*20;
		} else if(name.Equals("Needle")) {
			// The needle turns 2.5 degrees about y per unit of forward speed, so a speed of 20
			// gives 50 degrees.
			gameObject.transform.localEulerAngles = new Vector3 (0,speed*2.5f,0);
		} else if(name.Equals("Score")) {
			guiText.text = string.Empty + game_manager.GetComponent<GameManager>().score;
		} else if(name.Equals("ScoreGO_m")) {
			GetComponent<TextMesh>().text = string.Empty + game_manager.GetComponent<GameManager>().score;
		}
	}
	
	public void OnMouseDown()
	{
		if (gadget_number == 1)
		{
			game_manager.GetComponent<GameManager>().ActivateGadgetExplode();
			gadget1Num.GetComponent<TextMesh>().text = string.Empty + game_manager.GetComponent<GameManager>().explodeCount;
			print("Gadget1");
		}
		else if (gadget_number == 2)
		{
			game_manager.GetComponent<GameManager>().ActivateGadgetTurnaround();
			gadget2Num.GetComponent<TextMesh>().text = string.Empty + game_manager.GetComponent<GameManager>().turnaroundCount;
			print("Gadget2");
		}
		else if (gadget_number == 3)
		{
			game_manager.GetComponent<GameManager>().ActivateGadgetShield();
			gadget3Num.GetComponent<TextMesh>().text = string.Empty + game_manager.GetComponent<GameManager>().shieldCount;
			print("Gadget3");
		}
		
		/* Main Menu */ 
		if (name.Contains("Dice"))
		{
			// timeScale is global and survives a level load, so it is set back to 1 in case a
			// pause left it at 0.
			Time.timeScale = 1f;
			Application.LoadLevel("LoadingScene");
		}
		if (name.Contains("Restart"))
		{
			Time.timeScale = 1f;
			Application.LoadLevel("MMLoadingScene");
		}
	}
	
	public int GetDistance() {return Mathf.CeilToInt((car.transform.position - car_pos).z)/10;}
}
