/*
 * Each key event or button callback writes straight into wheel collider values that stay set until
 * the matching release writes zero, with no ramping between them. The rear colliders carry motor
 * torque, the front ones the steering angle, and braking lands on the front pair from S but on the
 * rear pair from the brake buttons. The tire meshes are animated on their own in FixedUpdate from
 * the arrow keys and never read collider state.
 */
using UnityEngine;
/// <summary>
/// Drives a four-wheeled car. Key presses are read in Update, so that none is missed in a frame
/// without a physics step, and the public Down/Up method pairs serve on-screen buttons.
/// </summary>
public class CarController : MonoBehaviour
{
    //wheel coliders
    public WheelCollider FL;
    public WheelCollider FR;
    public WheelCollider BL;
    public WheelCollider BR;

    /// <summary>
    /// Only its localPosition is used, and centerOfMass is in the Rigidbody's own space, so the two
    /// agree only when Center is a direct child of that object.
    /// </summary>
    public Transform Center;
    public float MaxTorque;

    //wheel objects
    public GameObject FrontRightTire;
    public GameObject FrontLeftTire;
    public GameObject BackRightTire;
    public GameObject BackLeftTire;

    /// <summary>
    /// Whole degrees added to each tire's spin per physics step while Up Arrow is held.
    /// </summary>
    public int TireRotation;
    /// <summary>
    /// Running total of front spin, because setting localRotation each step would otherwise wipe
    /// out the spin that Rotate added.
    /// </summary>
    private float FrontTireSpin;
    /// <summary>
    /// Applied as an absolute steer angle in degrees, not as a rate of turning.
    /// </summary>
    public float LeftSteeringSpeed;
    public float RightSteeringSpeed;
    public float ForwardAccelarationSpeed;
    public float BackwardAccelarationSpeed;
    /// <summary>
    /// Brake torque for whichever pair is braked.
    /// </summary>
    public float BrakeValue;
    // Start is called before the first frame update
    void Start()
    { 
        // Read once, so moving Center later has no effect.
        GetComponent<Rigidbody>().centerOfMass = Center.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // Rear brakes are cleared first, since torque left there by the brake buttons would
        // otherwise work against the drive.
        if (Input.GetKeyDown(KeyCode.W))
        {


            BL.brakeTorque = 0;
            BR.brakeTorque = 0;

            BL.motorTorque = ForwardAccelarationSpeed;
            BR.motorTorque = ForwardAccelarationSpeed;

        }
        // Only drive torque is removed, so the car coasts.
        if (Input.GetKeyUp(KeyCode.W))
        {
            BL.motorTorque = 0;
            BR.motorTorque = 0;
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            FL.brakeTorque = BrakeValue;
            FR.brakeTorque = BrakeValue;

        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            FL.brakeTorque = 0;
            FR.brakeTorque = 0;
        }

        //Left

        if (Input.GetKeyDown(KeyCode.A))
        {

            FL.steerAngle = LeftSteeringSpeed;
            FR.steerAngle = LeftSteeringSpeed;
        }
        // Releasing either steering key zeroes both front angles, so letting go of A while D is
        // held leaves the wheels straight.
        if (Input.GetKeyUp(KeyCode.A))
        {
            FL.steerAngle = 0;
            FR.steerAngle = 0;
        }

        //Right

        if (Input.GetKeyDown(KeyCode.D))
        {

            FL.steerAngle = RightSteeringSpeed;
            FR.steerAngle = RightSteeringSpeed;
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            FL.steerAngle = 0;
            FR.steerAngle = 0;
        }
    }
    /// <summary>
    /// UI events call these, so each Down must be followed by its Up to reset the collider.
    /// </summary>
    public void OnLeftArrowDown()
    {

        FL.steerAngle = LeftSteeringSpeed;
        FR.steerAngle = LeftSteeringSpeed;

    }
    public void OnLeftUp()
    {
        FL.steerAngle = 0;
        FR.steerAngle = 0;
    }
    public void OnRightArrowDown()
    {
        FL.steerAngle = RightSteeringSpeed;
        FR.steerAngle = RightSteeringSpeed;

    }
    public void OnRightUp()
    {
        FL.steerAngle = 0;
        FR.steerAngle = 0;
    }
    /// <summary>
    /// Unlike W, this leaves any rear brake torque in place.
    /// </summary>
    public void OnAccelaratorDown()
    {


        BL.motorTorque = ForwardAccelarationSpeed;
        BR.motorTorque = ForwardAccelarationSpeed;
       

    

    }
    public void OnAccelaratorUp()
    {
   
        BL.motorTorque =0;
        BR.motorTorque = 0;

    }
    /// <summary>
    /// Brakes the rear pair, whereas the S key brakes the front pair.
    /// </summary>
    public void OnBrakeDown()
    {

        BL.brakeTorque = BrakeValue;
        BR.brakeTorque = BrakeValue;


    }

   public void OnBrakeUp()
    {

        BL.brakeTorque = 0;
        BR.brakeTorque = 0;
   }
   

    private void FixedUpdate()
    {
        // The arrow keys only turn the visible front tires 30 degrees on the car's body, keeping
        // their spin. The colliders steer from A and D.
        if (Input.GetKey(KeyCode.RightArrow))
        {
            // Yaw is set outright and spin comes from FrontTireSpin, so the steer angle never
            // builds up across steps.
            FrontRightTire. transform.localRotation = Quaternion.Euler(new Vector3(FrontTireSpin, 30,0));
            FrontLeftTire.transform.localRotation =Quaternion.Euler(new Vector3(FrontTireSpin, 30,0));

        }
       else if (Input.GetKey(KeyCode.LeftArrow))
        {

            FrontRightTire.transform.localRotation = Quaternion.Euler(new Vector3(FrontTireSpin, -30,0));
            FrontLeftTire.transform.localRotation = Quaternion.Euler(new Vector3(FrontTireSpin, -30,0));

        }
        else
        {
            FrontRightTire.transform.localRotation = Quaternion.Euler(new Vector3(FrontTireSpin, 0,0));
            FrontLeftTire.transform.localRotation = Quaternion.Euler(new Vector3(FrontTireSpin, 0,0));
        }




        //Tires Rotation

        if (Input.GetKey(KeyCode.UpArrow))
        { 
            // With TireRotation 10, thirty-six held steps bring FrontTireSpin to 360, one full
            // turn.
            FrontTireSpin = FrontTireSpin + TireRotation;
            FrontRightTire.transform.Rotate(new Vector3(TireRotation,0,0));
            FrontLeftTire.transform.Rotate(new Vector3(TireRotation,0,0));
            BackRightTire.transform.Rotate(new Vector3(TireRotation,0, 0));
            BackLeftTire.transform.Rotate(new Vector3(TireRotation, 0,0));
        }
        else
        {
            FrontRightTire.transform.Rotate(Vector3.zero);
            FrontLeftTire.transform.Rotate(Vector3.zero);
            BackRightTire.transform.Rotate(Vector3.zero);
            BackLeftTire.transform.Rotate(Vector3.zero);
        }
   

        if (Input.touchCount > 0)
        {
            for(int i=0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
            }
        }
    }
}
