using UnityEngine;

public class AIWheelScriptFrontWheels : MonoBehaviour {
	public WheelCollider myWheelCollider;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Yaw follows the collider's steer angle. z is reset to 0 every frame, so subtracting it
		// leaves just steerAngle.
		transform.localEulerAngles = new Vector3 (myWheelCollider.rpm / 60  * 360 * Time.deltaTime , myWheelCollider.steerAngle - transform.localEulerAngles.z , 0);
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
