/*
 * Drives a computer-controlled car along waypoint paths. Start scales torque, top speed and
 * braking by a random tier picked from the saved difficulty, collects three waypoint lists from
 * the scene, and stores the base steering and sensor values. Each frame, Update scales the steer
 * limits to speed and steers toward the current waypoint unless last frame's sensors found
 * obstacles. It then applies drive or brake torque and sets the brake-light material. Finally it
 * casts obstacle rays that may override steering and braking and time a reverse out of a stall,
 * and it may respawn a car that stays stalled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class AICarScript : MonoBehaviour {
	public List<Transform> path;
	public List<Transform> path2;
	public List<Transform> path3;
	public Transform pathGroup;
	/// <summary>
	/// Selects which waypoint list GetSteer follows: 1 for path, 2 for path2, 3 for path3. It is
	/// redrawn at every reached waypoint.
	/// </summary>
	public int CurrentPathDecidingCounter;
	public float distFromPath = 20f;
	public float maxSteer;
	public Vector3 centerOfMass;
	public WheelCollider WheelFL;
	public WheelCollider WheelFR;
	public WheelCollider WheelRL;
	public WheelCollider WheelRR;
	/// <summary>
	/// Index into whichever list is active, shared by all three lists, so path2 and path3 must each
	/// hold at least path.Count waypoints.
	/// </summary>
	public int currentPathObj;
	public float maxTorque;
	public float currentVelocity;
	public float currentSpeed;
	public float topSpeed;
	public float decellarationSpeed;
	public Renderer breakingMesh;
	public Material idleBreakLight;
	public Material activeBreakLight;
	public bool isBreaking;
	public bool inSector;
	public float sensorLength;
	public float sidewaySensorsLength;
	public float frontSensorStartPoint;
	public float frontSensorSideDistance;
	public float frontSensorsAngle;
	private int sensorHits;
	public float avoidSpeed ;
	public bool reversing;
	public float reversingCounter;
	public float waitToReverse;
	public float reverseFor;
	public float respawnWait;
	public float respawnCounter;
	public bool DebugSensorsFlag;
	/// <summary>
	/// Inspector sensor lengths are kept here because Sensors zeroes sensorLength and
	/// sidewaySensorsLength while reversing and restores them from these.
	/// </summary>
	public float sensorLengthOriginal;
	public float sidewaySensorLengthOriginal;
	public float RayOriginateHeight;
	public int upgradeValue;
	public int difficultyValue;
	/// <summary>
	/// Base maxSteer and avoidSpeed set in Start; Update derives the per-frame values from these,
	/// so the scaling never compounds from frame to frame.
	/// </summary>
	public float tempSteer;
	public float tempAvoidSpeed;
	public int CarPosition;
	public GameObject MegaPunchPosition;
	public GameObject MegaPunchHitObject;
	// Use this for initialization
	void Start () {
		currentVelocity = 0;
		CarPosition = 0;
		CurrentPathDecidingCounter = 1;
		// Random.Range with int bounds excludes the max, so difficulty 1 yields tier 0 to 2,
		// difficulty 2 yields 2 or 3, and difficulty 3 yields 3 or 4. Any other saved value keeps
		// the inspector upgradeValue, and tier 0 adds nothing below.
		difficultyValue = PlayerPrefs.GetInt ("DifficultyLevel",1);
		if (difficultyValue == 1)
		{
			upgradeValue = UnityEngine.Random.Range(0,3);
		}
		if (difficultyValue == 2)
		{
			upgradeValue = UnityEngine.Random.Range(2,4);
		}
		if (difficultyValue == 3)
		{
			upgradeValue = UnityEngine.Random.Range(3,5);
		}

		//enhanced AI upgrades ->
		if (upgradeValue == 1)
		{
			maxTorque =  maxTorque + UnityEngine.Random.Range (70.0f ,130.0f);
			topSpeed = topSpeed + UnityEngine.Random.Range (2.0f,5.0f);
		}
		if (upgradeValue == 2)
		{
			maxTorque =  maxTorque + UnityEngine.Random.Range (130.0f,170.0f);
			topSpeed = topSpeed + UnityEngine.Random.Range (6.0f,10.0f);
		}
		if (upgradeValue == 3)
		{
			maxTorque =  maxTorque + UnityEngine.Random.Range (170.0f, 220.0f);
			topSpeed = topSpeed + UnityEngine.Random.Range (10.0f,13.0f);
		}
		if (upgradeValue == 4)
		{
			maxTorque =  maxTorque + UnityEngine.Random.Range (220.0f, 270.0f);
			topSpeed = topSpeed + UnityEngine.Random.Range (13.0f,20.0f);
		}
		if (upgradeValue == 1)
		{
			decellarationSpeed = decellarationSpeed + UnityEngine.Random.Range (100.0f,300.0f);
		}
		if (upgradeValue == 2)
		{
			decellarationSpeed = decellarationSpeed + UnityEngine.Random.Range (300.0f,500.0f);
		}
		if (upgradeValue == 3)
		{
			decellarationSpeed = decellarationSpeed + UnityEngine.Random.Range (500.0f,700.0f);
		}
		if (upgradeValue == 4)
		{
			decellarationSpeed = decellarationSpeed + UnityEngine.Random.Range (700.0f,900.0f);
		}

		// Captured before any code shortens the sensors.
		sensorLengthOriginal = sensorLength;
		sidewaySensorLengthOriginal = sidewaySensorsLength;
		gameObject.GetComponent<Rigidbody>().centerOfMass = centerOfMass;
		// Must run before the first Update, because GetSteer and Respawn index these lists.
		GetPath ();
		tempSteer = maxSteer;
		tempAvoidSpeed = avoidSpeed;
	}
	
	// Update is called once per frame
	void Update ()
	{

		 // 2*22/7 is integer arithmetic and gives 6 before the float radius joins, so radius 0.4
		 // at 500 rpm gives 6*0.4*500*60/1000 = 72. Move recomputes the same value.
		 currentSpeed = 2*22/7*WheelRL.radius * WheelRL.rpm * 60/ 1000;
		currentSpeed = Mathf.Round(currentSpeed);
		currentVelocity = gameObject.GetComponent<Rigidbody> ().velocity.magnitude;
		// Halved above 15 m/s, as set from 10 to 15, times 5 between 5 and 10, times 8 up to 5. At
		// exactly 0 no branch matches, so last frame's value stays.
		if (currentVelocity > 15.0f)
		{
			maxSteer = tempSteer / 2 ;
		}
		else if (currentVelocity >= 10.0f && currentVelocity <= 15.0f)
		{
			maxSteer = tempSteer;
		}
		else if (currentVelocity > 5 && currentVelocity < 10.0f)
		{
			maxSteer = tempSteer * 5 ;
			
		}
		else if (currentVelocity > 0 && currentVelocity <=  5.0f)
		{
			maxSteer = tempSteer * 8 ;
			
		}

		// Above 12 m/s the avoidance gain drops to two thirds, e.g. 30 becomes 20.
		if (currentVelocity > 12.0f)
		{
			avoidSpeed = tempAvoidSpeed / 1.5f;
		}
		else
		{
			avoidSpeed = tempAvoidSpeed;
		}
		// sensorHits still holds last frame's count. While it is nonzero, path steering is
		// skipped, so the avoidance angle persists.
		if (sensorHits == 0) 
		{
			GetSteer ();
		}
		Move ();
		BreakingEffect ();
		Sensors ();
		Respawn ();
		Debug.Log("Torque = " + WheelRL.motorTorque);
		Debug.Log("BrakeTorque = " + WheelRL.brakeTorque);

	}
	/// <summary>
	/// Fills path, path2 and path3, in hierarchy order, from the children of the scene objects
	/// Path_Track, Path_Track2 and Path_Track3. Each object must exist and be active when Start
	/// runs. pathGroup is left pointing at Path_Track3.
	/// </summary>
	void GetPath()
	{
			pathGroup = GameObject.Find ("Path_Track").transform;
		Transform[] pathTransform = pathGroup.GetComponentsInChildren<Transform> ();
		path = new List<Transform>();
		foreach (Transform waypoint in pathTransform)
		{
			// GetComponentsInChildren returns the root as well, so the root is skipped; nested
			// descendants are kept as waypoints too.
			if (waypoint != pathGroup.transform)
			{
				path.Insert(path.Count, waypoint);
			}
		}
		pathGroup = GameObject.Find ("Path_Track2").transform;
		pathTransform = pathGroup.GetComponentsInChildren<Transform> ();
		path2 = new List<Transform>();
		foreach (Transform waypoint in pathTransform)
		{
			if (waypoint != pathGroup.transform)
			{
				path2.Insert(path2.Count, waypoint);
			}
		}

		pathGroup = GameObject.Find ("Path_Track3").transform;
		pathTransform = pathGroup.GetComponentsInChildren<Transform> ();
		path3 = new List<Transform>();
		foreach (Transform waypoint in pathTransform)
		{
			if (waypoint != pathGroup.transform)
			{
				path3.Insert(path3.Count, waypoint);
			}
		}
	}
	void GetSteer()
	{
		// Picks the target from the list chosen by CurrentPathDecidingCounter; any other counter
		// value falls back to path.
		Transform currentPath = path [currentPathObj];
		if (CurrentPathDecidingCounter == 1) 
		{
			currentPath = path [currentPathObj];
		}
		if (CurrentPathDecidingCounter == 2) 
		{
			currentPath = path2 [currentPathObj];
		}
		if (CurrentPathDecidingCounter == 3) 
		{
			currentPath = path3 [currentPathObj];
		}

		// The target is flattened to the car's own height, so x/magnitude is the sine of the
		// horizontal bearing. A waypoint 10 to the right and 10 ahead gives 0.707, and with
		// maxSteer 20 the wheels turn 14.1 degrees.
		Vector3 relativeVector = transform.InverseTransformPoint(new Vector3(currentPath.position.x,transform.position.y,currentPath.position.z));
		float newSteer = maxSteer* ( relativeVector.x / relativeVector.magnitude);
		if (reversing == false ) {
			WheelFL.steerAngle = newSteer;
			WheelFR.steerAngle = newSteer;
		}
		// While reversing, the front wheels are held straight.
		if (reversing == true) {
			WheelFL.steerAngle = 0;
			WheelFR.steerAngle = 0;
			
		}
		// Within distFromPath the next index is taken, wrapping by path's length alone, and a lane
		// from 1 to 3 is drawn (the int max 4 is exclusive).
		if (relativeVector.magnitude <= distFromPath) 
		{
			currentPathObj++;
			if (currentPathObj >= path.Count) 
			{
				currentPathObj = 0;
			}
			CurrentPathDecidingCounter = UnityEngine.Random.Range(1,4);

		}
	}
	void Move()
	{
		currentSpeed = 2*22/7*WheelRL.radius * WheelRL.rpm * 60/ 1000;
		currentSpeed = Mathf.Round(currentSpeed);
	   // Drive or reverse torque is applied only at or under topSpeed; above it torque is cut and
	   // the brakes apply. When inSector is true neither branch runs, so last frame's torques
	   // stay. Brakes released here may be applied again by Sensors later in the same Update.
	   if (currentSpeed <= topSpeed && inSector == false) 
		{
			if (reversing == false) {
				WheelRL.motorTorque = maxTorque;
				WheelRR.motorTorque = maxTorque;
			}
			if (reversing == true) {
				WheelRL.motorTorque = -maxTorque;
				WheelRR.motorTorque = -maxTorque;
				Debug.Log("Reversing is true :" + WheelRL.motorTorque);
			}
			WheelRL.brakeTorque = 0;
			WheelRR.brakeTorque = 0;
		} 
		else  if(inSector == false)
		{
			WheelRL.motorTorque = 0;
			WheelRR.motorTorque = 0;
			WheelRL.brakeTorque = decellarationSpeed;
			WheelRR.brakeTorque = decellarationSpeed;
		}
	}
	void BreakingEffect()
	{
		if (isBreaking) 
		{
			breakingMesh.material = activeBreakLight;
		}
		else
			breakingMesh.material = idleBreakLight;
	}

	/// <summary>
	/// res sums the avoidance direction: hits on the right subtract (steer left), hits on the left
	/// add. sensorHits counts the hits.
	/// </summary>
	void Sensors()
	{
		// While reversing, zero-length sensors keep every obstacle ray from hitting, so no
		// avoidance steering runs and GetSteer's straight wheels hold.
		if (reversing == false)
		{
			sensorLength = sensorLengthOriginal;
			sidewaySensorsLength = sidewaySensorLengthOriginal;
		}
		if (reversing == true)
		{
			sensorLength = 0;
			sidewaySensorsLength = 0;
		}
		// Reset on each call; Update reads the final count next frame to decide whether GetSteer
		// runs.
		sensorHits = 0;
		RaycastHit hit;
		float res = 0;
		// A positive angle about transform.up turns forward toward the car's right, so leftAngle
		// points right of forward and rightAngle points left of it. Each is cast from the sensor
		// on that same side.
		Vector3 leftAngle = Quaternion.AngleAxis(frontSensorsAngle,transform.up)*transform.forward;
		Vector3 rightAngle = Quaternion.AngleAxis(-frontSensorsAngle,transform.up)*transform.forward;
		Vector3 PointAngle =  Quaternion.AngleAxis(5,transform.up)*transform.forward;
		Vector3 BackPointAngle =  Quaternion.AngleAxis(-5,transform.up)*transform.forward;
		Vector3 Pos = new Vector3 (transform.position.x, transform.position.y+RayOriginateHeight, transform.position.z );
		Pos = Pos + transform.forward * frontSensorStartPoint;

		// Only at rounded wheel speeds of 15 or more does a center ray of 1.5 sensor lengths brake
		// for an obstacle. Colliders tagged Terrain, Coin, Shield, Nitro or MegaPunch never count
		// as obstacles here or in the rays below.
		if (currentSpeed >= 15.0f)
		{
			if (Physics.Raycast(Pos, transform.forward, out hit, sensorLength*1.5f) == true)
			{
				if (hit.transform.tag != "Terrain" 
				    && hit.transform.tag != "Coin" 
				    && hit.transform.tag != "Shield" 
				    && hit.transform.tag != "Nitro"
				    && hit.transform.tag != "MegaPunch"
				    )
				{
					sensorHits ++;
					if (reversing == false) 
					{
						WheelRL.brakeTorque = decellarationSpeed;
						WheelRR.brakeTorque = decellarationSpeed;
					}
					Debug.DrawLine(Pos,hit.point,Color.green);
					Debug.Log ("Red");
				}
			}
			else if (sensorHits == 0 )
			{
				WheelRL.brakeTorque = 0;
				WheelRR.brakeTorque = 0;
			}
		}
		// A center ray ten sensor lengths long looks for an AI or Player car. If the
		// RivalCarCollidingObjectsDetectionScript on this object has its flag set, the flag is
		// cleared and one MegaPunchHitObject is spawned, so each set flag yields at most one
		// spawn.
		if (Physics.Raycast(Pos,transform.forward,out hit, sensorLength *10))
		{
			if (hit.transform.tag == "AI" || hit.transform.tag == "Player") {
				if (gameObject.GetComponent<RivalCarCollidingObjectsDetectionScript>().RivalCarMegaPunchFlag == true)
				{
				 gameObject.GetComponent<RivalCarCollidingObjectsDetectionScript>().RivalCarMegaPunchFlag = false;
				Instantiate(MegaPunchHitObject,MegaPunchPosition.transform.position,MegaPunchPosition.transform.rotation);

				}
			}
		}

		// Right-offset sensor: a straight hit subtracts 1, and the angled ray is cast only when
		// the straight one misses and subtracts 0.5. Example: a straight right hit plus a left
		// sideway hit gives -1 + 0.5 = -0.5.
		Pos = Pos + transform.right * frontSensorSideDistance ;
		if (Physics.Raycast(Pos,transform.forward,out hit, sensorLength )){
			if (hit.transform.tag != "Terrain" 
			    && hit.transform.tag != "Coin" 
			    && hit.transform.tag != "Shield" 
			    && hit.transform.tag != "Nitro"
			    && hit.transform.tag != "MegaPunch"
			    )
			{
				sensorHits ++;
				res = res - 1;
				Debug.Log("Avoiding + Right Sensor");
				Debug.DrawLine(Pos,hit.point,Color.red);
				
			}
		}
		else if (Physics.Raycast(Pos,leftAngle,out hit,sensorLength)) 
		{
			if (hit.transform.tag != "Terrain" 
			    && hit.transform.tag != "Coin" 
			    && hit.transform.tag != "Shield" 
			    && hit.transform.tag != "Nitro"
			    && hit.transform.tag != "MegaPunch"
			    )
			{
				res = res - 0.5f;
				sensorHits ++;

				Debug.DrawLine(Pos,hit.point,Color.red);
				Debug.Log("Avoiding + Angle Sensor");
			}
		}
		// Pos is rebuilt from the car's position for the mirrored left sensor, whose hits add
		// instead of subtract.
		Pos = new Vector3 (transform.position.x, transform.position.y+RayOriginateHeight, transform.position.z );
		Pos = Pos + transform.forward * frontSensorStartPoint;
		Pos = Pos - transform.right * frontSensorSideDistance ;
		
		if (Physics.Raycast(Pos,transform.forward,out hit, sensorLength )){
			if (hit.transform.tag != "Terrain" 
			    && hit.transform.tag != "Coin" 
			    && hit.transform.tag != "Shield" 
			    && hit.transform.tag != "Nitro"
			    && hit.transform.tag != "MegaPunch"
			    )
			{
				sensorHits ++;
				res = res + 1;
				Debug.DrawLine(Pos,hit.point,Color.red);
				Debug.Log("AvoidingLeft Angle Sensor -> " + hit.transform.tag );
			}
		}
		else if (Physics.Raycast(Pos,rightAngle,out hit,sensorLength)) 
		{
			if (hit.transform.tag != "Terrain" 
			    && hit.transform.tag != "Coin" 
			    && hit.transform.tag != "Shield" 
			    && hit.transform.tag != "Nitro"
			    && hit.transform.tag != "MegaPunch"
			    )
			{
				sensorHits ++;
				res = res + 0.5f;
				Debug.DrawLine(Pos,hit.point,Color.red);
				Debug.Log("Avoiding + Left Angle Sensor -> " + hit.transform.tag);
			}
		}


		Pos = new Vector3 (transform.position.x, transform.position.y+RayOriginateHeight, transform.position.z );
		// The sideway rays start at transform.position, not at the raised Pos.
		if (Physics.Raycast(transform.position,transform.right,out hit, sidewaySensorsLength))
		{
			if (hit.transform.tag != "Terrain" 
			    && hit.transform.tag != "Coin" 
			    && hit.transform.tag != "Shield" 
			    && hit.transform.tag != "Nitro"
			    && hit.transform.tag != "MegaPunch"
			    )
			{
				sensorHits ++;
				res = res - 0.5f;
				Debug.DrawLine(transform.position,hit.point,Color.red);

				Debug.Log("Avoiding + Right SideWay Sensor");
				
			}
		}
		Pos = new Vector3 (transform.position.x, transform.position.y+RayOriginateHeight, transform.position.z );
		if (Physics.Raycast(transform.position,-transform.right,out hit, sidewaySensorsLength))
		{
			if (hit.transform.tag != "Terrain" 
			    && hit.transform.tag != "Coin" 
			    && hit.transform.tag != "Shield" 
			    && hit.transform.tag != "Nitro"
			    && hit.transform.tag != "MegaPunch"
			    )
			{
				sensorHits ++;
				res = res + 0.5f;

				Debug.DrawLine(transform.position,hit.point,Color.red);
				Debug.Log("Avoiding + Left SideWay Sensor");
				
			}
		}
		Pos = new Vector3 (transform.position.x, transform.position.y+RayOriginateHeight, transform.position.z );
		Pos = Pos + transform.forward * frontSensorStartPoint;
		// This chooses a side from the hit normal's world x but does not raise sensorHits, so it
		// only steers if another sensor also hit.
		if (res == 0)
		{
			if (Physics.Raycast(Pos,transform.forward,out hit, sensorLength*1.5f) == true)
			{
				if (hit.transform.tag != "Terrain" 
				    && hit.transform.tag != "Coin" 
				    && hit.transform.tag != "Shield" 
				    && hit.transform.tag != "Nitro"
				    && hit.transform.tag != "MegaPunch"
				    )
				{
					if (hit.normal.x > 0){
						res = -1;
					}
					else
					{
						res = 1;
					}
					Debug.DrawLine(Pos,hit.point,Color.red);
					Debug.Log("Red");
				}
			}
		}
			// Stall timer: staying under 2 m/s for waitToReverse seconds starts a reverse, and any
			// faster frame resets the timer while not reversing.
			if (gameObject.GetComponent<Rigidbody>().velocity.magnitude < 2.0f)
			{
			if (gameObject.GetComponent<Rigidbody>().velocity.magnitude >= 0 && reversing == false )
			{
				reversingCounter = reversingCounter + Time.deltaTime;
				if (reversingCounter >= waitToReverse)
				{
					reversingCounter = 0;
					reversing =true;
					Debug.Log("Reversing= " + reversing);
				}
			}
		}
		else if (reversing == false)
		{
			reversingCounter = 0;
		}
		// Reverse timing with reverseFor 3: reverse torque from 0 to 2 s, heavy brake
		// (decellarationSpeed + 1200) from 2 to 2.8 s, brakes released from 2.8 s, and forward
		// driving resumes at 3 s when the counter clears.
		if (reversing)
		{
			res = res * 1;
			reversingCounter = reversingCounter + Time.deltaTime;

			if (reversingCounter >= reverseFor -1)
			{
				WheelRL.brakeTorque = decellarationSpeed + 1200.0f;
				WheelRR.brakeTorque = decellarationSpeed + 1200.0f;
				if (reversingCounter >= reverseFor - 0.2f)
				{
					WheelRL.brakeTorque = 0;
					WheelRR.brakeTorque = 0;
				}
				
				if (reversingCounter >= reverseFor)
				{
					WheelRL.brakeTorque = 0;
					WheelRR.brakeTorque = 0;
					reversingCounter = 0;
					reversing = false;
				}
			}
		}
		// Avoidance overrides steering only when a hit was counted. The angle is avoidSpeed * res,
		// so avoidSpeed 30 and res -1.5 steer -45 degrees, to the left.
		if( sensorHits != 0)
		{
			AvoidSteer (res);
		}
	}

	void AvoidSteer(float sensitivity)
	{


		WheelFL.steerAngle = avoidSpeed * sensitivity;
		WheelFR.steerAngle = avoidSpeed * sensitivity;
	}

	/// <summary>
	/// Teleports a car stalled under 2 m/s for respawnWait seconds to the previous waypoint of path
	/// only, or to the last one when the index is 0. It keeps pitch and yaw but zeroes roll, and
	/// path must be non-empty. Its timer runs alongside the reverse timer in Sensors.
	/// </summary>
	void Respawn()
	{
		if (gameObject.GetComponent<Rigidbody>().velocity.magnitude < 2.0f) 
		{
			respawnCounter = respawnCounter + Time.deltaTime;
			if(respawnCounter >= respawnWait)
			{
				if (currentPathObj == 0)
				{
					transform.position = path[path.Count - 1].position;
				}
				else
				{
					transform.position = path[currentPathObj - 1].position;
				}
				respawnCounter = 0;
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y,0);
			}
		
		}
		if (gameObject.GetComponent<Rigidbody>().velocity.magnitude >= 2.0f) 
		{
			respawnCounter = 0;
			
		}
	}
}
