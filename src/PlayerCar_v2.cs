/*
 * Drives a car from the keyboard: each frame, the Vertical axis scales rear torque and the
 * Horizontal axis scales front steering. The centre of mass is lowered 5.5 to keep it upright.
 */
using UnityEngine;

public class PlayerCar_v2 : MonoBehaviour {

	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	public float steerAngle;
	/// <summary>
	/// Negative, so a full Vertical input of 1 gives -500 on each rear wheel.
	/// </summary>
	float torque = -500;
	

	// Use this for initialization
	void Start () {
		float shiftDown = -5.5f;
		rigidbody.centerOfMass = new Vector3(0, shiftDown, 0);
	}
	
	// Update is called once per frame
	void Update () {
		// Actualización del drag
		rigidbody.drag = rigidbody.velocity.magnitude / 250;
		
		BackLeftWheel.motorTorque = torque * Input.GetAxis("Vertical");
		BackRightWheel.motorTorque = torque * Input.GetAxis("Vertical");
		FrontLeftWheel.steerAngle = steerAngle * Input.GetAxis("Horizontal");
		FrontRightWheel.steerAngle = steerAngle * Input.GetAxis("Horizontal");

	}
}
