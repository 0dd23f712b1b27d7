/*
 * Makes a wheel mesh follow its WheelCollider: it spins about local x by rpm/60*360*deltaTime
 * degrees, e.g. 60 degrees per frame at 600 rpm and 60 fps. It sits one radius above the ground
 * hit, or at full suspension drop when nothing is below.
 */
using UnityEngine;

public class AIWheelScriptRearWheels : MonoBehaviour {
	public WheelCollider myWheelCollider;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate ( myWheelCollider.rpm / 60  * 360 * Time.deltaTime , 0 , 0);
		RaycastHit hit;
		Vector3 wheelPoint;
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
