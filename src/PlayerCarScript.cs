using UnityEngine;

/// <summary>
/// Drives one car through four WheelColliders, with the rear wheels powered and the front wheels
/// steered; input comes from the keyboard in Update or from the static PointerTracker buttons.
/// </summary>
public class PlayerCarScript : MonoBehaviour
{
    public float currentVelocity;

    public bool EngineSoundBoostFlag;
    public float EngineSoundAdjustment;

    public bool BrakeSoundBoostFlag;
    public float BrakeSoundAdjustment;

    public float Adjustment;

    public float maxSteer;
    public float tempSteer;
    public float currentSteerValue;
    public Vector3 centerOfMass;

    public WheelCollider WheelFL;
    public WheelCollider WheelFR;
    public WheelCollider WheelRL;
    public WheelCollider WheelRR;

    public float maxTorque;

    public float currentSpeed;
    public float topSpeed;
    public float decellarationSpeed;
    public float waitToReverse = 2f;
    public float reverseFor=1.5f;

    public Renderer breakingMesh;
    public Material idleBreakLight;
    public Material activeBreakLight;

    public bool isBreaking;
    public bool inSector;
    public bool reversing;
    

    public float reversingCounter;
    public bool movementFlag;
    public bool rightSteerFlag;
    public bool leftSteerFlag;
    public bool breakingFlag;
 
    public int CarPosition;

    public AudioSource audioEngine;
    public AudioSource audioSkid;

    public GameObject MegaPunchPosition;
    public GameObject MegaPunchHitObject;

    // Tap to activate buttons, We need to use them in editor as well as Android/iOS, thats why we found this method      
    void ActivateControls()
    {
        
        // In single player this car takes the touch buttons itself; in multiplayer
        // PlayerEnablerGrassLand does it only for the locally owned car.
        if (MultiPlayerSceneFlag.multiPlayerFlag == false)
        {
            PointerTrackerAccelarator.obj = gameObject.GetComponent<PlayerCarScript>();
            PointerTrackerBrake.obj = gameObject.GetComponent<PlayerCarScript>();
            PointerTrackerLeftArrow.obj = gameObject.GetComponent<PlayerCarScript>();
            PointerTrackerRightArrow.obj = gameObject.GetComponent<PlayerCarScript>();
            PointerTrackerMegaPunch.obj = gameObject.GetComponent<PlayerCarScript>();
        }
    }


    void Start()
    {
        currentVelocity = 0;
        EngineSoundBoostFlag = false;
        EngineSoundAdjustment = 0;

        audioEngine.volume = 0;

        BrakeSoundBoostFlag = false;
        BrakeSoundAdjustment = 0;
        audioSkid.volume = 1;
      
        Adjustment = 0;
        tempSteer = maxSteer;

        audioEngine.Play();

        // Renamed so other scripts can find the car by this name.
        gameObject.name = "PlayerCarObject";
        CarPosition = 0;

        // Upgrade levels 1 to 4 add to the inspector values; level 0 or any other value leaves
        // them unchanged. For example, level 2 adds 150 torque and 75 top speed.
        if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 1)
        {
            maxTorque = maxTorque + 100;
            topSpeed = topSpeed + 50;
        }

        if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 2)
        {
            maxTorque = maxTorque + 150;
            topSpeed = topSpeed + 75;
        }

        if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 3)
        {
            maxTorque = maxTorque + 200;
            topSpeed = topSpeed + 100;
        }

        if (PlayerPrefs.GetInt("EngineFilledValue", 0) == 4)
        {
            maxTorque = maxTorque + 250;
            topSpeed = topSpeed + 125;
        }

        // Brake levels 1 to 4 add 300, 500, 700 or 1000 to the rear brake torque used at top speed
        // and when braking.
        if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 1)
        {
            decellarationSpeed = decellarationSpeed + 300f;
        }

        if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 2)
        {
            decellarationSpeed = decellarationSpeed + 500f;
        }
        if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 3)
        {
            decellarationSpeed = decellarationSpeed + 700f;
        }
        if (PlayerPrefs.GetInt("BrakesFilledValue", 0) == 4)
        {
            decellarationSpeed = decellarationSpeed + 1000f;
        }
        ActivateControls();

        movementFlag = false;
        rightSteerFlag = false;
        leftSteerFlag = false;
        breakingFlag = false;
        currentSteerValue = 0f;

        // The inspector offset replaces the Rigidbody's computed centre of mass.
        GetComponent<Rigidbody>().centerOfMass = centerOfMass;
    }

    void Update()
    {
        // This code is for watch the input on keyboard. It is read here, every frame, as a key
        // pressed or released in a frame without a physics step would be missed in FixedUpdate.

        if (Input.GetKeyDown(KeyCode.W))
        {
            EngineSoundBoostFlag = true;
            audioEngine.Play();
            movementFlag = true;
        }
        
        // Releasing a key clears both motor and brake torque, so the car then coasts freely.
        if (Input.GetKeyUp(KeyCode.W))
        {
            EngineSoundBoostFlag = false;

            movementFlag = false;
            WheelRL.motorTorque = 0;
            WheelRR.motorTorque = 0;

            WheelRL.brakeTorque = 0;
            WheelRR.brakeTorque = 0;

            
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            BrakeSoundBoostFlag = true;
            audioSkid.Play();

            breakingFlag = true;

        }

        // Releasing the brake also ends reversing; the next brake press has to wait the full delay
        // again.
        if (Input.GetKeyUp(KeyCode.S))
        {
            BrakeSoundBoostFlag = false;
            audioSkid.Stop();

            breakingFlag = false;
            breakingMesh.material = idleBreakLight;

            WheelRL.motorTorque = 0;
            WheelRR.motorTorque = 0;

            WheelRL.brakeTorque = 0;
            WheelRR.brakeTorque = 0;

            reversing = false;
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            leftSteerFlag = true;

        }

        if (Input.GetKeyUp(KeyCode.A))
        {
            leftSteerFlag = false;

        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            rightSteerFlag = true;

        }

        if (Input.GetKeyUp(KeyCode.D))
        {
            rightSteerFlag = false;

        }

        if (MultiPlayerSceneFlag.multiPlayerFlag == true)
        {
            // A tilt of 6 to 45 degrees either way is set straight. eulerAngles.z is always in the
            // range 0 to 360, so a left tilt shows up between 315 and 354.
            if (transform.rotation.eulerAngles.z > 6)
            {
                if (transform.rotation.eulerAngles.z < 45)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                    transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
                }
            }

           
            if (transform.rotation.eulerAngles.z < 354)
            {
                if (transform.rotation.eulerAngles.z > 315)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                    transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
                }
            }
        }

        // A roll between 45 and 180 degrees either way snaps the car upright and drops it to
        // height 0.3, keeping its heading. eulerAngles.z runs from 0 to 360, so a left roll shows
        // up between 180 and 315.
        if (transform.rotation.eulerAngles.z > 45)
        {
            if (transform.rotation.eulerAngles.z < 180)
            {
                transform.position = new Vector3(transform.position.x, 0.3f, transform.position.z);
                transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
            }
        }

        if (transform.rotation.eulerAngles.z < 315)
        {
            if (transform.rotation.eulerAngles.z > 180)
            {
                transform.position = new Vector3(transform.position.x, 0.3f, transform.position.z);
                transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
            }
        }
        // Speed estimate from the rear-left wheel. For example, with radius 0.4 and 500 rpm: 6 ×
        // 0.4 × 500 × 60 / 1000 = 72.
        currentSpeed = 6 * WheelRL.radius * WheelRL.rpm * 60 / 1000;
        currentSpeed = Mathf.Round(currentSpeed);
        // This code is for maintaining the sound on the engine, By boosting the sound while accelerating. adjust the value according to your needs.
        if (EngineSoundBoostFlag == true)
        {
            audioEngine.volume = 1; // you can adjust as your choice
        }

        if (EngineSoundBoostFlag == false)
        {
            audioEngine.volume = 0.6f; // you can adjust as your choice
        }

        // This code is for maintaining the sound on the skid, By boosting the sound depending on the speed. It is easily understandable. adjust the value according to your needs

        BrakeSoundAdjustment = 0.009f * currentSpeed;

        if (BrakeSoundBoostFlag == true)
        {
            audioSkid.volume = BrakeSoundAdjustment;
        }

        if (BrakeSoundBoostFlag == false)
        {
            audioSkid.volume = 0;
        }
    }

    void FixedUpdate()
    {
        // The steering limit is recomputed from tempSteer every step, so the division below never
        // builds up.
        Adjustment = 0;
        maxSteer = tempSteer;

        currentVelocity = GetComponent<Rigidbody>().velocity.magnitude;
        if (currentVelocity > 1)
        {
            // The steering limit shrinks once speed goes above about 7.7 (0.13 × 7.7 ≈ 1). For
            // example, at velocity 20 the factor is 2.6, so 30 degrees of steering becomes about
            // 11.5.
            Adjustment = 0.13f * currentVelocity;
            if (Adjustment > 1)
            {
                maxSteer = maxSteer / Adjustment; 
            }
        }
        
        // This code is for Steering value manage on left and right         
        if (leftSteerFlag == true && rightSteerFlag == false)
        {

            currentSteerValue = -maxSteer;
            WheelFL.steerAngle = currentSteerValue;
            WheelFR.steerAngle = currentSteerValue;

        }
        if (leftSteerFlag == false && rightSteerFlag == true)
        {

            currentSteerValue = maxSteer;
            WheelFL.steerAngle = currentSteerValue;
            WheelFR.steerAngle = currentSteerValue;

        }
        // If both directions are held, neither branch above runs, so the previous steer angle
        // stays in place.
        if (leftSteerFlag == false && rightSteerFlag == false)
        {

            WheelFL.steerAngle = 0;
            WheelFR.steerAngle = 0;
            currentSteerValue = 0f;
        }

        //This code is for Forward movement of the player

        if (movementFlag == true)
        {

            currentSpeed = 6 * WheelRL.radius * WheelRL.rpm * 60 / 1000;
            currentSpeed = Mathf.Round(currentSpeed);

            if (currentSpeed <= topSpeed)
            {

                WheelRL.motorTorque = maxTorque;
                WheelRR.motorTorque = maxTorque;

                WheelRL.brakeTorque = 0;
                WheelRR.brakeTorque = 0;

            }
            // Above top speed the engine is cut and the brakes held at decellarationSpeed, so the
            // car drops back down to the limit.
            if (currentSpeed > topSpeed)
            {

                WheelRL.motorTorque = 0;
                WheelRR.motorTorque = 0;

                WheelRL.brakeTorque = decellarationSpeed;
                WheelRR.brakeTorque = decellarationSpeed;

            }
        }

        // This code is for backward movement and stoping the player

        if (breakingFlag == true)
        {
            breakingMesh.material = activeBreakLight; 
            WheelRL.motorTorque = 0;
            WheelRR.motorTorque = 0;

            // Braking uses 1000 more than the top speed limiter.
            WheelRL.brakeTorque = decellarationSpeed + 1000;
            WheelRR.brakeTorque = decellarationSpeed + 1000;
            

            // After the car has stayed nearly still for waitToReverse seconds while braking, it
            // starts reversing at 20% torque with the brakes released.
            if (GetComponent<Rigidbody>().velocity.magnitude <= 0.5)
            {
                reversingCounter = reversingCounter + Time.deltaTime;

                if (reversingCounter >= waitToReverse)
                {
                    reversingCounter = 0;
                    reversing = true;
                    
                }
            }

            if (reversing == true)
            {
                WheelRL.motorTorque = -maxTorque*0.2f ;
                WheelRR.motorTorque = -maxTorque * 0.2f;

                WheelRL.brakeTorque = 0;
                WheelRR.brakeTorque = 0;
            }

        }
    }

    //In androind or iOS device to control the car we need some interactive functipn which are take input from sreen we created them with the help of button
    
    //This function will work in editor or related to their function it work share across editor, iOS or Androind platform of Unity.

    // as we add the code related with this player car in player car prefab so player input related all thing are work with all like editor, iOS, Androind
    public void OnAccelaratorDown()
    {
        EngineSoundBoostFlag = true;
        audioEngine.Play();
        movementFlag = true; 
    }

    public void OnAccelaratorUp()
    {
        EngineSoundBoostFlag = false;

        movementFlag = false;
        WheelRL.motorTorque = 0;
        WheelRR.motorTorque = 0;

        WheelRL.brakeTorque = 0;
        WheelRR.brakeTorque = 0;
    
    }

    public void OnLeftArrowDown()
    {
        leftSteerFlag = true;

    }

    public void OnLeftUp()
    {
        leftSteerFlag = false;

    }
    public void OnRightArrowDown()
    {
        rightSteerFlag = true;
    }

    public void OnRightUp()
    {
        rightSteerFlag = false;
    } 

    public void OnBrakeDown()
    {
        BrakeSoundBoostFlag = true;
        audioSkid.Play();

        breakingFlag = true;
    }

    public void OnBrakeUp()
    {
        BrakeSoundBoostFlag = false;
        audioSkid.Stop();

        breakingFlag = false;
        breakingMesh.material = idleBreakLight;

        WheelRL.motorTorque = 0;
        WheelRR.motorTorque = 0;

        WheelRL.brakeTorque = 0;
        WheelRR.brakeTorque = 0;

        reversing = false;
    }

    public void OnMegaPunchDown()
    {

    }

    /// <summary>
    /// Clears the controller's MegaPunchFlag and spawns the hit object at the punch marker's pose;
    /// nothing checks MegaPunchFlag before doing so.
    /// </summary>
    public void OnMegaPunchUp()
    {
        GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().MegaPunchFlag = false;
        Instantiate(MegaPunchHitObject,MegaPunchPosition.transform.position,MegaPunchPosition.transform.rotation);
    }

    /// <summary>
    /// Reverses at full maxTorque, unlike the 20% used in FixedUpdate; this method is not called in
    /// this file.
    /// </summary>
    void Move()
    {
        currentSpeed = 6 * WheelRL.radius * WheelRL.rpm * 60 / 1000;
        currentSpeed = Mathf.Round(currentSpeed);

        if (currentSpeed <= topSpeed)
        {
            if(reversing == false)
            {
                WheelRL.motorTorque = maxTorque;
                WheelRR.motorTorque = maxTorque;
            }
            if(reversing == true)
            {
                WheelRL.motorTorque = -maxTorque;
                WheelRR.motorTorque = -maxTorque;
            }
            

            WheelRL.brakeTorque = 0;
            WheelRR.brakeTorque = 0;


        }
        if (currentSpeed > topSpeed)
        {
            WheelRL.motorTorque = 0;
            WheelRR.motorTorque = 0;

            WheelRL.brakeTorque = decellarationSpeed;
            WheelRR.brakeTorque = decellarationSpeed;

        }
    }

    void BreakingEffect()
    {
        if(breakingFlag == true)
        {
            breakingMesh.material = activeBreakLight;
            WheelRL.motorTorque = 0;
            WheelRR.motorTorque = 0;

            WheelRL.brakeTorque = decellarationSpeed;
            WheelRR.brakeTorque = decellarationSpeed;
        
            if(GetComponent<Rigidbody>().velocity.magnitude <= 0.5)
            {
                reversingCounter = reversingCounter + Time.deltaTime;

                if(reversingCounter >= waitToReverse)
                {
                    reversingCounter = 0;
                    reversing = true;
                }
            }

            if (reversing == true)
            {
                WheelRL.motorTorque = -maxTorque;
                WheelRR.motorTorque = -maxTorque;
            }

        }
        else
        {
            reversing = false;
            breakingMesh.material = idleBreakLight;
            WheelRL.motorTorque = maxTorque;
            WheelRR.motorTorque = maxTorque;

            WheelRL.brakeTorque = 0;
            WheelRR.brakeTorque = 0;

        }
    }
}
