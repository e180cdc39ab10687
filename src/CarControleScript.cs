using UnityEngine;

//Sits on the kart's root and holds the values every WheelScript reads.
public class CarControleScript : MonoBehaviour {
	
	public float topSpeed = 50;
	public float maxReverseSpeed = 15;
	public float maxTorque = 100;
	public float maxBrakeTorque = 200;
	public float decellarationSpeed = 20;
	//at this speed and above the wheels steer by highSpeedSteerAngel
	public float lowestSteerAtSpeed = 40;
	public float lowSpeedSteerAngel = 30;
	public float highSpeedSteerAngel = 10;
	//the speed along the kart's forward axis, negative when going backwards
	public float currentSpeed;
	public bool braked;
	
	public virtual void FixedUpdate () {
		currentSpeed = Vector3.Dot(rigidbody.velocity, transform.forward);
		braked = Input.GetButton("Jump");
	}
}
