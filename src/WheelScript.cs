/*
 * Drives one wheel of a car by reading input and writing torque, brake torque, steer angle and
 * friction stiffness into this object's WheelCollider. Acceleration comes from touches on the
 * pedal and reverse buttons; steering uses tilt, or the Horizontal axis when showButton is false.
 * Start caches the collider and the CarControleScript on the root object. SetValues then stores
 * the normal stiffness, and CheckEnv finds and places the buttons. Update and FixedUpdate rely on
 * those references. Update handles input, mesh placement and reverse slip, while FixedUpdate
 * applies torque, steering, handbrake and coasting brake by wheel type.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CarPhys/Scripts/Wheel Script")]
public class WheelScript : MonoBehaviour {
	
	//the amount of torque to apply to the wheel
	public float acceleration;
	//The type of wheel on the car
	public wheelTypes typeOfWheel;
	public bool handBreakable;
	public bool invertSteer;
	//the transform object that reprisents the wheel mesh, Assign it in the editor!
	public Transform wheelTransform;
	/// <summary>
	/// Car speed divided by lowestSteerAtSpeed; Mathf.Lerp clamps it, so any speed at or above that
	/// value gives the high-speed angle.
	/// </summary>
	private float speedFactor;
	private WheelCollider wheelCollider;
	private CarControleScript carScript;
	private float mySidewayFriction;
	private float myForwardFriction;
	/// <summary>
	/// Loose stiffness values used while handbraking above speed 1 or while reversing.
	/// </summary>
	private float slipSidewayFriction;
	private float slipForwardFriction;
    public GUITexture pedalUI;
    public GUITexture reverseUI;
    public GUITexture nitroUI;

    public bool showButton = true;
	//A Controlle for the valuse and references
	public virtual void Start () {
        showButton = true;
        acceleration = 0;
		wheelCollider = (WheelCollider)gameObject.GetComponent(typeof(WheelCollider));
		carScript = (CarControleScript)transform.root.gameObject.GetComponent("CarControleScript");
		
		SetValues();
		
		CheckEnv();
	}
	//sets the values of the forward and sideway friction
	public virtual void SetValues (){
		// Captured once from the collider, so later slip changes can restore these original
		// values.
		myForwardFriction = wheelCollider.forwardFriction.stiffness;
		mySidewayFriction = wheelCollider.sidewaysFriction.stiffness;
		slipForwardFriction = 0.05F;
		slipSidewayFriction = 0.085F;

        
    }

	public virtual void CheckEnv (){
		acceleration = 0;



        if (showButton)

        {
            nitroUI = GameObject.Find("nitro").guiTexture;
            nitroUI.enabled = false;
            pedalUI = GameObject.Find("pedal").guiTexture;
            reverseUI = GameObject.Find("reverse").guiTexture;


            // Places the pedal at the bottom right at 1.5 times the texture size; e.g. a 64 px
            // texture on an 800 px screen gives x = 672 and a 96 x 96 rect.
            pedalUI.pixelInset = new Rect(Screen.width - pedalUI.texture.width * 2, 0, pedalUI.texture.width * 1.5f, pedalUI.texture.height * 1.5f);


            reverseUI.pixelInset = new Rect(reverseUI.texture.width / 2, 0, reverseUI.texture.width * 1.5f, reverseUI.texture.height * 1.5f);
        }
        else
        {

            // This branch uses pedalUI and reverseUI as already assigned, since the lookups above
            // are skipped.
            pedalUI.enabled = false;
            reverseUI.enabled = false;


        }  
	}
	//The main update function!
	public virtual void Update () {

        
        // Once the lap count reaches the total, the buttons are hidden and the static checkpoint
        // counters are reset.
        if (PlayerPrefs.GetInt ("LapCount") == PlayerPrefs.GetInt ("TotalLaps")) {
            pedalUI.enabled = false;
            reverseUI.enabled = false;
            CarCheckpoint.currentLap = 0;
            CarCheckpoint.currentCheckpoint = 0;
        }

        int touchCount = Input.touchCount;
        // Acceleration goes back to 0 each frame and is set only while a finger is on a button. When
        // both buttons are touched, reverse wins because it is checked second.
        acceleration = 0;
        for (int i = 0; i < touchCount; i++)
        {
            Debug.Log("touch for loop");
            // Touches in the Ended phase are ignored, so a finger lifting this frame no longer
            // drives the car.
            if (Input.GetTouch(i).phase != TouchPhase.Ended)
            {
                if (pedalUI != null)
                    if (pedalUI.HitTest(Input.GetTouch(i).position))
                        acceleration = 1;

            }

            if (Input.GetTouch(i).phase != TouchPhase.Ended)
            {
                if (reverseUI != null)
                    if (reverseUI.HitTest(Input.GetTouch(i).position))
                        acceleration = -0.8f;
            }
        }
       
		
		WheelPosition();
		//Calles the control functions of the wheel, depending on its type.
		ReverseSlip();
		

		// rpm / 60 gives revolutions per second, times 360 degrees, times the frame time; e.g. 120
		// rpm at 0.02 s turns the mesh 14.4 degrees.
		wheelTransform.Rotate(wheelCollider.rpm/60*360*Time.deltaTime,0,0);

		if(typeOfWheel == wheelTypes.Steer || typeOfWheel == wheelTypes.SteerAndMotor){

			var angle = wheelTransform.localEulerAngles;

			angle.y = wheelCollider.steerAngle - wheelTransform.localEulerAngles.z;

			wheelTransform.localEulerAngles = angle;
		}

	}
	public virtual void FixedUpdate () {

		if(typeOfWheel == wheelTypes.Motor || typeOfWheel == wheelTypes.SteerAndMotor)
			TorqueControle();
		
		if(typeOfWheel == wheelTypes.Steer || typeOfWheel == wheelTypes.SteerAndMotor)
           
            if (showButton)
                SteerControle();
            else
                SteerControlweb();
            
		
		if(handBreakable)
			HandBrake();
		
		// The coasting brake is skipped while braked, so it does not overwrite the maxBrakeTorque
		// that HandBrake set just before.
		if(!carScript.braked)
            if (showButton)
                Decellaration();
            else

                Decellarationweb();
	}
	
	public virtual void WheelPosition (){
		RaycastHit hit;
		Vector3 pos;
		//raycast down from the top of the wheel to check ground
		if(Physics.Raycast(transform.position, -transform.up,out hit, wheelCollider.radius+wheelCollider.suspensionDistance))
			pos = hit.point + transform.up*wheelCollider.radius;
		else
			pos = transform.position - transform.up*wheelCollider.suspensionDistance;
		wheelTransform.position = pos;
	}
	//Add some brakeTorque when no input is given.
	public virtual void Decellaration (){
        // Any touch anywhere on the screen counts as input and releases the coasting brake.
        if (Input.touchCount==0)

			wheelCollider.brakeTorque = carScript.decellarationSpeed;

		else
			wheelCollider.brakeTorque = 0;

	}

    public virtual void Decellarationweb()
    {
        if (!Input.GetButton("Vertical"))
            wheelCollider.brakeTorque = carScript.decellarationSpeed;

        else
            wheelCollider.brakeTorque = 0;
    }
	//changes the steer angle of the wheels depending on the speed of the car.
	public virtual void SteerControle (){

		speedFactor = transform.parent.root.rigidbody.velocity.magnitude / carScript.lowestSteerAtSpeed;

		// Example: with lowestSteerAtSpeed 50 and a speed of 25, the factor is 0.5 and the angle
		// lies halfway between the low- and high-speed angles. It is then scaled by the device
		// tilt on x.
		float newSteerAngle = Mathf.Lerp(carScript.lowSpeedSteerAngel,carScript.highSpeedSteerAngel,speedFactor);

		if(invertSteer)
			newSteerAngle *= -Input.acceleration.x;
		else
			newSteerAngle *= Input.acceleration.x;

		wheelCollider.steerAngle = newSteerAngle;
	}

    public virtual void SteerControlweb()
    {

        speedFactor = transform.parent.root.rigidbody.velocity.magnitude / carScript.lowestSteerAtSpeed;

        float newSteerAngle = Mathf.Lerp(carScript.lowSpeedSteerAngel, carScript.highSpeedSteerAngel, speedFactor);

        if (invertSteer)
            newSteerAngle *= -Input.GetAxis("Horizontal");
        else
            newSteerAngle *= Input.GetAxis("Horizontal");

        wheelCollider.steerAngle = newSteerAngle;
    }

	//Changes the torque of the wheels erpendingon certain factors such as top speed and brakeing.
	public virtual void TorqueControle (){
		
		// Torque is applied only below topSpeed, above minus maxReverseSpeed and while not braked;
		// e.g. maxTorque 100 with acceleration -0.8 gives -80.
		if(!(carScript.currentSpeed >= carScript.topSpeed) && !(carScript.currentSpeed <= -carScript.maxReverseSpeed) && !carScript.braked) 
			wheelCollider.motorTorque = carScript.maxTorque * acceleration;
		else
			wheelCollider.motorTorque = 0;
	}
	//Controles the hand Brake
	public virtual void HandBrake (){
		
		if(carScript.braked){
			// Above speed 1 the rear grip drops to the slip values so the car slides. At or below
			// 1 both stiffnesses are set to 1.
			if(carScript.currentSpeed > 1)
				SetRearSlip(slipForwardFriction,slipSidewayFriction);
			else if(carScript.currentSpeed <= 1)
				SetRearSlip(1,1);
			WheelFrictionCurve sidewayFric = wheelCollider.sidewaysFriction;
			// The sideways extremum is lowered to 300 while braked and set back to 10000 when
			// released.
			sidewayFric.extremumValue = 300;
			wheelCollider.sidewaysFriction = sidewayFric;
			
			wheelCollider.brakeTorque = carScript.maxBrakeTorque;
			
			wheelCollider.motorTorque = 0;
			
		}else{
			WheelFrictionCurve sidewayFric = wheelCollider.sidewaysFriction;
			sidewayFric.extremumValue = 10000;
			wheelCollider.sidewaysFriction = sidewayFric;
			wheelCollider.brakeTorque = 0;
			SetRearSlip(myForwardFriction,mySidewayFriction);
		}
	}
	//A reverse slip
	public virtual void ReverseSlip (){
		
		// A negative speed means reversing, so the steered wheels switch to slip stiffness.
		if(carScript.currentSpeed < 0)
			SetFrontSlip(slipForwardFriction,slipSidewayFriction);
		else
			SetFrontSlip(myForwardFriction,mySidewayFriction);
		
	}
	//sets the forward and sideway friction of the rear wheels
	public virtual void SetRearSlip (float currentForwardFriction, float currentSidewayFriction){
		// SteerAndMotor wheels change stiffness only while not braked, so the handbrake affects
		// just the pure Motor wheels.
		if(typeOfWheel == wheelTypes.Motor  || (typeOfWheel == wheelTypes.SteerAndMotor && !carScript.braked)){
			
			WheelFrictionCurve fric =  wheelCollider.forwardFriction;
			fric.stiffness = currentForwardFriction;
			wheelCollider.forwardFriction = fric;
			
			WheelFrictionCurve sidewayFric = wheelCollider.sidewaysFriction;
			sidewayFric.stiffness = currentSidewayFriction;
			wheelCollider.sidewaysFriction = sidewayFric;
			
		}
	}
	
	public virtual void SetFrontSlip (float currentForwardFriction, float currentSidewayFriction){
		if(typeOfWheel == wheelTypes.Steer || (typeOfWheel == wheelTypes.SteerAndMotor && !carScript.braked)){
			
			WheelFrictionCurve fric =  wheelCollider.forwardFriction;
			fric.stiffness = currentForwardFriction;
			wheelCollider.forwardFriction = fric;
			
			WheelFrictionCurve sidewayFric = wheelCollider.sidewaysFriction;
			sidewayFric.stiffness = currentSidewayFriction;
			wheelCollider.sidewaysFriction = sidewayFric;
		}
		
	}

}
