/*
 * Handles the player car's pickups and hazards. Trigger and collision events pick an effect by the
 * other object's tag, hide the touched object for 30 seconds, and add to the score held by the
 * object named GrassLandGameController. They also start timed coroutines that change the sibling
 * PlayerCarScript's torque and top speed. Poison and nitro share the tempTorque, tempTopSpeed and
 * PoisonedFlag fields, so when the two overlap in either order the car still ends with its
 * pre-nitro torque and speed. Start must run before any pickup so that the effect timers hold
 * their upgraded lengths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollidingObjectsDetectionScript : MonoBehaviour
{
    public GameObject PoisonGas;
    public ParticleSystem explosion;

    public GameObject carNitro, carShield;
    /// <summary>
    /// True while a shield timer runs; while it is true, obstacles, poison boxes and mega punch
    /// hits do the car no harm.
    /// </summary>
    public bool shieldEnableFlag;
    /// <summary>
    /// Effect lengths in seconds; Start overwrites any values set in the Inspector.
    /// </summary>
    public float PoisonGasTime, NitroTime, ShieldTime;

    public AudioSource audio;
    public AudioClip PickupSound, ExplosionSound, NitroSound;

    /// <summary>
    /// Torque and top speed saved by PoisonGasEnabled and restored when the poison ends;
    /// NitroEnabled writes its pre-boost values here when its boost expires during poison.
    /// </summary>
    private float tempTorque, tempTopSpeed;

    /// <summary>
    /// Callers set this before starting PoisonGasEnabled, and that coroutine clears it at the end,
    /// so only one poison runs at a time and a second hit neither restarts nor extends it.
    /// </summary>
    public bool PoisonedFlag;

    // Use this for initialization
    void Start()
    {
        tempTorque = 0f;
        tempTopSpeed = 0f;
        PoisonedFlag = false;
        shieldEnableFlag = false;
        PoisonGasTime = 15.0f;
        NitroTime = 10.0f;
        ShieldTime = 10.0f;

        // Upgrade levels 1 to 4 lengthen the boost: level 2 gives 10 + 8 = 18 seconds and level 4
        // gives 28; 0 or any other value keeps 10.
        if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 1)
        {
            NitroTime = NitroTime + 3;
        }
        if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 2)
        {
            NitroTime = NitroTime + 8;
        }
        if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 3)
        {
            NitroTime = NitroTime + 13;
        }
        if (PlayerPrefs.GetInt("NitroFilledValue", 0) == 4)
        {
            NitroTime = NitroTime + 18;
        }
        // The shield uses the same table: level 1 gives 13 seconds, level 3 gives 23.
        if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 1)
        {
            ShieldTime = ShieldTime + 3;
        }
        if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 2)
        {
            ShieldTime = ShieldTime + 8;
        }
        if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 3)
        {
            ShieldTime = ShieldTime + 13;
        }
        if (PlayerPrefs.GetInt("ShieldFilledValue", 0) == 4)
        {
            ShieldTime = ShieldTime + 18;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame and needs a PlayerCarScript on this same object, or GetComponent
        // returns null and the line throws.
        Debug.Log("Temp Torque =" + tempTorque + "  max torque =" + gameObject.GetComponent<PlayerCarScript>().maxTorque);
    }

    /// <summary>
    /// Sets the torque cap and both rear wheels' torque to 30 and the top speed to 100 for
    /// PoisonGasTime seconds, then restores whatever the fields hold. The values are captured after
    /// any running nitro boost, so poisoning a boosted car first saves 700 rather than 200 until
    /// the nitro expiry replaces it.
    /// </summary>
    IEnumerator PoisonGasEnabled()
    {
        PoisonGas.SetActive(true);
        tempTorque = gameObject.GetComponent<PlayerCarScript>().maxTorque;
        gameObject.GetComponent<PlayerCarScript>().maxTorque = 30;
        gameObject.GetComponent<PlayerCarScript>().WheelRL.motorTorque = 30;
        gameObject.GetComponent<PlayerCarScript>().WheelRR.motorTorque = 30;
        tempTopSpeed = gameObject.GetComponent<PlayerCarScript>().topSpeed;

        gameObject.GetComponent<PlayerCarScript>().topSpeed = 100;
        yield return new WaitForSeconds(PoisonGasTime);
        PoisonGas.SetActive(false);
        gameObject.GetComponent<PlayerCarScript>().maxTorque = tempTorque;
        gameObject.GetComponent<PlayerCarScript>().WheelRL.motorTorque = tempTorque;
        gameObject.GetComponent<PlayerCarScript>().WheelRR.motorTorque = tempTorque;
        gameObject.GetComponent<PlayerCarScript>().topSpeed = tempTopSpeed;
        PoisonedFlag = false;
    }

    /// <summary>
    /// Adds 500 torque and 250 top speed for NitroTime (maxTorque 200 becomes 700). On expiry it
    /// restores the values captured at the start, held in locals; while poisoned, it puts them in
    /// the poison fields, for the poison to restore when it ends.
    /// </summary>
    IEnumerator NitroEnabled()
    {
        carNitro.SetActive(true);
        float tempTorque = gameObject.GetComponent<PlayerCarScript>().maxTorque;
        gameObject.GetComponent<PlayerCarScript>().maxTorque = tempTorque + 500;
        gameObject.GetComponent<PlayerCarScript>().WheelRL.motorTorque = tempTorque + 500;
        gameObject.GetComponent<PlayerCarScript>().WheelRR.motorTorque = tempTorque + 500;
        float tempTopSpeed = gameObject.GetComponent<PlayerCarScript>().topSpeed;
        gameObject.GetComponent<PlayerCarScript>().topSpeed = tempTopSpeed + 250;
        yield return new WaitForSeconds(NitroTime);
        carNitro.SetActive(false);
        if (PoisonedFlag)
        {
            this.tempTorque = tempTorque;
            this.tempTopSpeed = tempTopSpeed;
            yield break;
        }
        gameObject.GetComponent<PlayerCarScript>().maxTorque = tempTorque;
        gameObject.GetComponent<PlayerCarScript>().WheelRL.motorTorque = tempTorque;
        gameObject.GetComponent<PlayerCarScript>().WheelRR.motorTorque = tempTorque;
        gameObject.GetComponent<PlayerCarScript>().topSpeed = tempTopSpeed;
    }

    /// <summary>
    /// The shield is a single flag with no count. A new shield stops the running timer, so the
    /// last one picked up switches it off.
    /// </summary>
    IEnumerator ShieldEnabled()
    {
        shieldEnableFlag = true;
        carShield.SetActive(true);
        yield return new WaitForSeconds(ShieldTime);
        shieldEnableFlag = false;
        carShield.SetActive(false);

    }

    /// <summary>
    /// Hides an obstacle or poison box struck under the shield and shows it again after 30 seconds.
    /// Like every coroutine here, it runs on this component, so deactivating or destroying this
    /// car's object within those 30 seconds leaves the object hidden.
    /// </summary>
    IEnumerator ObstacleDisable(GameObject obstacle)
    {
        obstacle.gameObject.SetActive(false);
        explosion.Play();
        yield return new WaitForSeconds(30.0f);
        obstacle.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each pickup coroutine hides its object for 30 seconds and then shows it again; the poison
    /// box and nitro versions also play the explosion, while the shield, coin and mega punch
    /// versions do not.
    /// </summary>
    IEnumerator PoisonBoxObjectDisable(GameObject poisonbox)
    {
        poisonbox.gameObject.SetActive(false);
        explosion.Play();
        yield return new WaitForSeconds(30.0f);
        poisonbox.gameObject.SetActive(true);
    }
    IEnumerator ShieldObjectDisable(GameObject shield)
    {
        shield.gameObject.SetActive(false);
        yield return new WaitForSeconds(30.0f);
        shield.gameObject.SetActive(true);
    }
    IEnumerator NitroObjectDisable(GameObject nitro)
    {
        nitro.gameObject.SetActive(false);
        explosion.Play();
        yield return new WaitForSeconds(30.0f);
        nitro.gameObject.SetActive(true);
    }
    IEnumerator CoinObjectDisable(GameObject coin)
    {
        coin.gameObject.SetActive(false);
        yield return new WaitForSeconds(30.0f);
        coin.gameObject.SetActive(true);
    }
    IEnumerator MegaPunchObjectDisable(GameObject megapunch)
    {
        megapunch.gameObject.SetActive(false);
        yield return new WaitForSeconds(30.0f);
        megapunch.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only a running shield reacts to solid obstacles here; without the shield this method does
    /// nothing.
    /// </summary>
    void OnCollisionEnter(Collision collider)
    {
        if(shieldEnableFlag == true && collider.gameObject.tag == "Obstacle")
        {
            StartCoroutine("ObstacleDisable", collider.gameObject);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        // Each tag is checked in its own if, but a collider has one tag, so only one branch runs
        // for each trigger entry.
        if (collider.tag == "PoisonBox")
        {
            // Under the shield the box is just knocked out: no sound, no score and no poison.
            if (shieldEnableFlag == true)
            {
                StartCoroutine("ObstacleDisable", collider.gameObject);
            }
            else
            {
                audio.PlayOneShot(PickupSound);
                audio.PlayOneShot(ExplosionSound);
                Debug.Log("Poison box collided");
                StartCoroutine("PoisonBoxObjectDisable", collider.gameObject);
                // A box hit while already poisoned is still used up, but the poison is not
                // restarted or extended.
                if (PoisonedFlag == false)
                {
                    PoisonedFlag = true;
                    StartCoroutine("PoisonGasEnabled");
                }
            }
        }

        if (collider.tag == "Nitro")
        {
            audio.PlayOneShot(PickupSound);
            audio.PlayOneShot(NitroSound);
            // Every pickup looks the controller up by name, so the scene must contain an object
            // named GrassLandGameController that carries that component.
            GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore + 50;
            Debug.Log("Nitro collided");
            StartCoroutine("NitroObjectDisable", collider.gameObject);
            // The nitro pickup is consumed and scored even while poisoned or boosted, but no boost
            // is applied then.
            if (PoisonedFlag == false && carNitro.activeSelf == false)
            {
                StartCoroutine("NitroEnabled");
            }
        }

        if (collider.tag == "Shield")
        {
            audio.PlayOneShot(PickupSound);
            GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore + 50;
            Debug.Log("Shield collided");
            StartCoroutine("ShieldObjectDisable", collider.gameObject);
            // Stopping by string only reaches coroutines started with the same string, which is
            // why ShieldEnabled is always started by name.
            StopCoroutine("ShieldEnabled");
            StartCoroutine("ShieldEnabled");
        }

        if (collider.tag == "Coin")
        {
            audio.PlayOneShot(PickupSound);
            // A coin adds 20 to the score and 1 to the run's coin count.
            GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore + 20;
            Debug.Log("Coin collided");
            StartCoroutine("CoinObjectDisable", collider.gameObject);
            GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameCoins + 1;
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins"));
        }

        if (collider.tag == "MegaPunch")
        {
            audio.PlayOneShot(PickupSound);
            GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore = GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().DuringGameScore + 50;
            Debug.Log("Mega Punch Collided");
            StartCoroutine("MegaPunchObjectDisable", collider.gameObject);
            // Picking this up scores 50 and sets the controller's MegaPunchFlag; nothing else
            // changes on the car.
            GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().MegaPunchFlag = true;
        }

        if (collider.tag == "MegaPunchHit")
        {
            audio.PlayOneShot(ExplosionSound);
            // The hitting object is destroyed rather than hidden, so unlike pickups it never
            // returns. It poisons the car unless the shield is up or a poison is already running.
            Destroy(collider.gameObject);
            if (!shieldEnableFlag)
            {
                if (!PoisonedFlag)
                {
                    PoisonedFlag = true;
                    StartCoroutine("PoisonGasEnabled");
                }
            }
        }
    }

}
