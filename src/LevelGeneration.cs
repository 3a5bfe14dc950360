/*
 * Spawns track pieces ahead whenever MoveCam sends GenerateLevelPart. It keeps a growing list of
 * the pieces it spawns and triggers the horde on the second and third.
 */
using UnityEngine;
using System.Collections;

public class LevelGeneration : MonoBehaviour {

    public GameObject [] lvlParts;
    public ArrayList lvlManagment;
	// Use this for initialization
	void Start () {
        lvlManagment = new ArrayList();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GenerateLevelPart()
    {
        // Destroys the second-last piece before adding; with [A,B], A goes. Destroyed entries stay
        // listed, so Count keeps rising.
        if (lvlManagment.Count >= 2)
        {
            print(lvlManagment.Count + string.Empty);
            Destroy((GameObject)lvlManagment[lvlManagment.Count - 2]);
        }
        // Picks index 0 or 1 only, since the int Range excludes its upper bound.
        GameObject instantiatedPart = (GameObject)Instantiate(lvlParts[Random.Range(0, 2)], new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0));
        
        instantiatedPart.transform.position = gameObject.GetComponent<MoveCam>().endPoint;
        
        lvlManagment.Add(instantiatedPart);
        // Moves MoveCam's trigger past the new piece, which stops its repeated sends.
        gameObject.GetComponent<MoveCam>().ResetPostion((instantiatedPart.transform.FindChild("insPoint")).transform.position, 
                                                         instantiatedPart.transform.position);

        if (lvlManagment.Count == 2)
        {
            print("HORDA 1 " + lvlManagment.Count);
            transform.Find("Horda").gameObject.GetComponent<HordaController>().ApearF();
        }
        else if (lvlManagment.Count == 3)
        {
            print("HORDA 2 " + lvlManagment.Count);
            transform.Find("Horda").gameObject.GetComponent<HordaController>().ApearN();
        }
    }
}
