using UnityEngine;

public class AIWheelScriptFrontWheels : MonoBehaviour {
	public WheelCollider myWheelCollider;
	private float spinAngle;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The spin adds up the degrees turned each frame, as the rear wheels' Rotate does, and yaw
		// follows the collider's steer angle. Read back, the angles flip once the spin passes 90,
		// so both are set from their own values.
		spinAngle = spinAngle + myWheelCollider.rpm / 60  * 360 * Time.deltaTime;
		transform.localEulerAngles = new Vector3 (spinAngle , myWheelCollider.steerAngle , 0);
		RaycastHit hit;
		Vector3 wheelPoint;
		// Ray down radius plus suspension. On a hit, the mesh centre sits one radius above
		// contact; otherwise it hangs at full suspension.
		if (Physics.Raycast (myWheelCollider.transform.position, -myWheelCollider.transform.up, out hit, myWheelCollider.radius + myWheelCollider.suspensionDistance)) 
		{
			wheelPoint = hit.point + myWheelCollider.transform.up * myWheelCollider.radius;
		} 
		else 
		{
			wheelPoint = myWheelCollider.transform.position - myWheelCollider.transform.up * myWheelCollider.suspensionDistance;
		}
		transform.position = wheelPoint;

	}
}
