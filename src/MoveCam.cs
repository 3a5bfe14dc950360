/*
 * Tracks z travel and, past the wpartPos threshold, sends GenerateLevelPart every frame until that
 * handler calls ResetPostion, which moves the threshold ahead.
 */
using UnityEngine;

public class MoveCam : MonoBehaviour {

    public Vector3 initialPoint;
    public float distance;
    public bool start;
    public GameObject dist;
    public float wpartPos;
    
    public Vector3 startPoint ;
    public Vector3 endPoint ;
	// Use this for initialization
	void Start () {

        startPoint = GameObject.Find("mainPart").transform.position;
        endPoint = GameObject.Find("insMain").transform.position;
        wpartPos = (startPoint.z + ( (endPoint - startPoint).z /2))/10;
        
        initialPoint = transform.position;
        start = true;
        dist = GameObject.Find("DistanceGO_m");
    }
	
	// Update is called once per frame
	void Update () {
        if (start)
        {
            // Integer division truncates before the absolute value: moving 25 along +z gives
            // ceil(-25)/10 = -2, so 2.
            distance = Mathf.Abs(Mathf.CeilToInt(initialPoint.z - transform.position.z) / 10);
            
            if (transform.position.z >= wpartPos)
            {
                SendMessage("GenerateLevelPart");

            }
             
        }
	}

    public void ResetPostion(Vector3 endPos, Vector3 starPos)
    {
        startPoint = starPos;
        endPoint = endPos;
        // Start + span/20, unlike Start(); start 100 and end 200 give 105.
        wpartPos = startPoint.z + ((endPoint  - startPoint).z/20);
    }
}
