using UnityEngine;
using System.Collections;

/// <summary>
/// Applies pickup effects to a rival car: poison slows it, nitro boosts it, a shield clears
/// obstacles.
/// </summary>
public class RivalCarCollidingObjectsDetectionScript : MonoBehaviour {

	public GameObject PoisonGas;
	public ParticleSystem explosion;
	public GameObject carNitro;
	public GameObject carShield;
	public bool shieldEnableFlag;
	public float PoisonGasTime;
	public float NitroTime;
	public float ShieldTime;
	public int upgradeValue;
	public int difficultyValue;
	public bool RivalCarMegaPunchFlag;
	public bool PoisonedFlag;
	private float tempTorque, tempTopSpeed;

	void Start () {
		PoisonedFlag = false;
		RivalCarMegaPunchFlag = false;
		shieldEnableFlag = false;
		PoisonGasTime = 15f;
		NitroTime = 10f;
		ShieldTime = 10f;
		// Random.Range with ints excludes the max: level 1 gives 0-2, level 2 gives 2-3, level 3
		// gives 3-4. Other levels leave upgradeValue unchanged.
		difficultyValue = PlayerPrefs.GetInt ("DifficultyLevel", 1);
		if (difficultyValue == 1) {
			upgradeValue = Random.Range (0, 3);
		}
		if (difficultyValue == 2) {
			upgradeValue = Random.Range (2, 4);
		}
		if (difficultyValue == 3) {
			upgradeValue = Random.Range (3, 5);
		}
		// Each upgrade step adds to the 10 s base, e.g. upgrade 4 gives 28 s of nitro.
		if (upgradeValue == 1)
			NitroTime = NitroTime + 3.0f;
		if (upgradeValue == 2)
			NitroTime = NitroTime + 8.0f;
		if (upgradeValue == 3)
			NitroTime = NitroTime + 13.0f;
		if (upgradeValue == 4)
			NitroTime = NitroTime + 18.0f;

		// Uses the same step table as nitro, so both timers are always equal.
		if (upgradeValue == 1)
			ShieldTime = ShieldTime + 3.0f;
		if (upgradeValue == 2)
			ShieldTime = ShieldTime + 8.0f;
		if (upgradeValue == 3)
			ShieldTime = ShieldTime + 13.0f;
		if (upgradeValue == 4)
			ShieldTime = ShieldTime + 18.0f;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Caps torque at 30 and top speed at 100 for PoisonGasTime, then restores the values saved
	/// here, in fields that a nitro ending meanwhile sets.
	/// </summary>
	IEnumerator PoisonGasEnabled() {
			PoisonGas.SetActive (true);
			explosion.Play ();
			tempTorque = gameObject.GetComponent<AICarScript>().maxTorque;
			gameObject.GetComponent<AICarScript>().maxTorque = 30f;
			gameObject.GetComponent<AICarScript> ().WheelRL.motorTorque = 30f;
			gameObject.GetComponent<AICarScript> ().WheelRR.motorTorque = 30f;
			tempTopSpeed = gameObject.GetComponent<AICarScript>().topSpeed;
			gameObject.GetComponent<AICarScript>().topSpeed = 100f;
			yield return new WaitForSeconds (PoisonGasTime);
			PoisonGas.SetActive (false);
			gameObject.GetComponent<AICarScript>().maxTorque = tempTorque;
			gameObject.GetComponent<AICarScript>().WheelRL.motorTorque = tempTorque;
			gameObject.GetComponent<AICarScript>().WheelRR.motorTorque = tempTorque;
			gameObject.GetComponent<AICarScript>().topSpeed = tempTopSpeed;
			// The caller sets this flag, so a second poison is ignored until this clears it.
			PoisonedFlag = false;
	}


	/// <summary>
	/// Adds 500 torque and 250 top speed for NitroTime, then restores the saved values, or while
	/// poisoned hands them to the poison to restore.
	/// </summary>
	IEnumerator NitroEnabled() {
			carNitro.SetActive(true);
			float tempTorque = gameObject.GetComponent<AICarScript>().maxTorque;
			gameObject.GetComponent<AICarScript>().maxTorque = tempTorque + 500f;
			gameObject.GetComponent<AICarScript>().WheelRL.motorTorque = tempTorque + 500f;
			gameObject.GetComponent<AICarScript>().WheelRR.motorTorque = tempTorque + 500f;
			float tempTopSpeed = gameObject.GetComponent<AICarScript>().topSpeed;
			gameObject.GetComponent<AICarScript>().topSpeed = tempTopSpeed + 250f;
			yield return new WaitForSeconds (NitroTime);
			carNitro.SetActive(false);
			if (PoisonedFlag) {
				this.tempTorque = tempTorque;
				this.tempTopSpeed = tempTopSpeed;
				yield break;
			}
			gameObject.GetComponent<AICarScript>().maxTorque = tempTorque;
			gameObject.GetComponent<AICarScript>().WheelRL.motorTorque = tempTorque;
			gameObject.GetComponent<AICarScript>().WheelRR.motorTorque = tempTorque;
			gameObject.GetComponent<AICarScript>().topSpeed = tempTopSpeed;
	}

	IEnumerator ShieldEnabled() {
			shieldEnableFlag = true;
			carShield.SetActive (true);
			yield return new WaitForSeconds (ShieldTime);
			shieldEnableFlag = false;
			carShield.SetActive (false);
	}

	/// <summary>
	/// Hides the obstacle for 30 s, then shows it again.
	/// </summary>
	IEnumerator ObstacleDisable(GameObject obstacle) {
			obstacle.gameObject.SetActive (false);
			explosion.Play ();
			yield return new WaitForSeconds(30f);
			obstacle.gameObject.SetActive (true);
	}

	void OnCollisionEnter (Collision collider) 
	{
		if (shieldEnableFlag == true) {
			if (collider.gameObject.tag == "Obstacle") {
				// Coroutines are started by name, so renaming a coroutine breaks these calls
				// without a compile error.
				StartCoroutine("ObstacleDisable", collider.gameObject);
			}
		}
	}

	void OnTriggerEnter (Collider collider)
	{
		if (collider.tag == "PoisonBox") {
			if (shieldEnableFlag == true) {
				
				// With a shield up, the box is only hidden, not destroyed, and it returns after 30
				// s.
				StartCoroutine ("ObstacleDisable", collider.gameObject);
			}
			else
			{
				Debug.Log("Poison box collided");
				Destroy (collider.gameObject);
				if (PoisonedFlag == false) {
					PoisonedFlag = true;
					StartCoroutine("PoisonGasEnabled");
				}
			}
		}
		if (collider.tag == "Nitro") {
			Debug.Log("Nitro collided");
			Destroy (collider.gameObject);
			// While poisoned, nitro would save the slowed values and restore them later. That
			// would undo the end of the poison, so the pickup is used up with no effect. Likewise
			// during a boost, whose values a second nitro would restore last.
			if (PoisonedFlag == false && carNitro.activeSelf == false) {
				StartCoroutine("NitroEnabled");
			}
		}
		if (collider.tag == "Shield") {
			Debug.Log("Shield collided");
			Destroy (collider.gameObject);
			// A shield still running is stopped first, so that its end does not cut this one short.
			StopCoroutine("ShieldEnabled");
			StartCoroutine("ShieldEnabled");
		}
		if (collider.tag == "MegaPunch") {
			// The pickup is hidden for 30 s instead of destroyed, so it can be collected again.
			StartCoroutine ("ObstacleDisable", collider.gameObject);
			RivalCarMegaPunchFlag = true;
		}
		if (collider.tag == "MegaPunchHit") {
			explosion.Play();
			Destroy(collider.gameObject);
			// A hit poisons the car only when it is unshielded and not already poisoned.
			if (shieldEnableFlag == false && PoisonedFlag == false) 
			{
				PoisonedFlag = true;
				StartCoroutine("PoisonGasEnabled");
			}
		}
	}
}
