/*
 * Hands out finishing places at the finish line: each car entering the trigger takes the lowest
 * unclaimed place from 1 to 7, stored in its CarPosition. The seven flags are set false in Start
 * and never cleared here, so each place is given only once per scene load. AI cars are stopped by
 * zeroing their torque cap. The game ends when the player finishes, or when an AI car takes third
 * or fourth while RaceStartedFlag is true.
 */
using UnityEngine;

public class EndLineScript : MonoBehaviour
{
    /// <summary>
    /// One flag per place, true once some car holds that place.
    /// </summary>
    public bool Position1Flag, Position2Flag, Position3Flag, Position4Flag, Position5Flag, Position6Flag, Position7Flag;

    void Start()
    {
        Position1Flag = false;
        Position2Flag = false;
        Position3Flag = false;
        Position4Flag = false;
        Position5Flag = false;
        Position6Flag = false;
        Position7Flag = false;
    }
    void Update()
    {
    }
    /// <summary>
    /// Trigger entries are handled one after another, so two cars crossing in the same physics step
    /// still get different places.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if(collider.gameObject.tag == "AI")
        {
            // A car whose CarPosition is not 0 has already finished, so re-entering the trigger
            // gives it nothing. For example, with places 1 and 2 taken, the next AI car that has
            // not finished fails both checks and takes 3.
            if (Position1Flag == false && collider.gameObject.GetComponent<AICarScript>().CarPosition == 0)
            {
                Position1Flag = true;
                collider.gameObject.GetComponent<AICarScript>().CarPosition = 1;
                // Zeroing maxTorque stops the AI car from driving on past the line; the player car
                // is not stopped this way.
                collider.gameObject.GetComponent<AICarScript>().maxTorque = 0;
                return;
            }

            if (Position2Flag == false && collider.gameObject.GetComponent<AICarScript>().CarPosition == 0)
            {
                Position2Flag = true;
                collider.gameObject.GetComponent<AICarScript>().CarPosition = 2;
                collider.gameObject.GetComponent<AICarScript>().maxTorque = 0;
                return;
            }

            if (Position3Flag == false && collider.gameObject.GetComponent<AICarScript>().CarPosition == 0)
            {
                Position3Flag = true;
                collider.gameObject.GetComponent<AICarScript>().CarPosition = 3;
                collider.gameObject.GetComponent<AICarScript>().maxTorque = 0;
                // If the race is still running when an AI car takes third, the player can place no
                // better than fourth, so game over is raised at once and RaceStartedFlag is
                // cleared so later cars do not raise it again.
                if(GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartedFlag == true)
                {
                    GrassLandButtonsControllerScript.GameOverFlag = true;
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartedFlag = false;
                }
                return;
            }

            if (Position4Flag == false && collider.gameObject.GetComponent<AICarScript>().CarPosition == 0)
            {
                Position4Flag = true;
                collider.gameObject.GetComponent<AICarScript>().CarPosition = 4;
                collider.gameObject.GetComponent<AICarScript>().maxTorque = 0;
                if (GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartedFlag == true)
                {
                    GrassLandButtonsControllerScript.GameOverFlag = true;
                    GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartedFlag = false;
                }
                return;
            }

            if (Position5Flag == false && collider.gameObject.GetComponent<AICarScript>().CarPosition == 0)
            {
                Position5Flag = true;
                collider.gameObject.GetComponent<AICarScript>().CarPosition = 5;
                collider.gameObject.GetComponent<AICarScript>().maxTorque = 0;
                return;
            }

            if (Position6Flag == false && collider.gameObject.GetComponent<AICarScript>().CarPosition == 0)
            {
                Position6Flag = true;
                collider.gameObject.GetComponent<AICarScript>().CarPosition = 6;
                collider.gameObject.GetComponent<AICarScript>().maxTorque = 0;
                return;
            }
            // Once all seven places are taken, any further AI car keeps CarPosition 0 and keeps
            // its torque.
            if (Position7Flag == false && collider.gameObject.GetComponent<AICarScript>().CarPosition == 0)
            {
                Position7Flag = true;
                collider.gameObject.GetComponent<AICarScript>().CarPosition = 7;
                collider.gameObject.GetComponent<AICarScript>().maxTorque = 0;
                return;
            }
            
        }
        // Clearing RaceStartedFlag first means AI cars later taking 3rd or 4th do not trigger game
        // over again. As with AI cars, a player already placed takes no second place.
        if (collider.gameObject.tag == "Player" && collider.gameObject.GetComponent<PlayerCarScript>().CarPosition == 0)
        {
            // Game over is raised whatever place the player takes.
            Debug.Log("Player Finished");
            GameObject.Find("GrassLandGameController").GetComponent<GrassLandGameController>().RaceStartedFlag = false;
            if (Position1Flag == false)
            {
                Position1Flag = true;
                collider.gameObject.GetComponent<PlayerCarScript>().CarPosition = 1;
                GrassLandButtonsControllerScript.GameOverFlag = true;
                return;
            }

            if (Position2Flag == false)
            {
                Position2Flag = true;
                collider.gameObject.GetComponent<PlayerCarScript>().CarPosition = 2;
                GrassLandButtonsControllerScript.GameOverFlag = true;
                return;
            }

            if (Position3Flag == false)
            {
                Position3Flag = true;
                collider.gameObject.GetComponent<PlayerCarScript>().CarPosition = 3;
                GrassLandButtonsControllerScript.GameOverFlag = true;
                return;
            }

            if (Position4Flag == false)
            {
                Position4Flag = true;
                collider.gameObject.GetComponent<PlayerCarScript>().CarPosition = 4;
                GrassLandButtonsControllerScript.GameOverFlag = true;
                return;
            }

            if (Position5Flag == false)
            {
                Position5Flag = true;
                collider.gameObject.GetComponent<PlayerCarScript>().CarPosition = 5;
                GrassLandButtonsControllerScript.GameOverFlag = true;
                return;
            }

            if (Position6Flag == false)
            {
                Position6Flag = true;
                collider.gameObject.GetComponent<PlayerCarScript>().CarPosition = 6;
                GrassLandButtonsControllerScript.GameOverFlag = true;
                return;
            }
            if (Position7Flag == false)
            {
                Position7Flag = true;
                collider.gameObject.GetComponent<PlayerCarScript>().CarPosition = 7;
                GrassLandButtonsControllerScript.GameOverFlag = true;
                return;
            }

            // Reached only when AI cars hold all seven places; the player is still placed seventh.
            if (collider.gameObject.GetComponent<PlayerCarScript>().CarPosition == 0)
            {
                collider.gameObject.GetComponent<PlayerCarScript>().CarPosition = 7;
                GrassLandButtonsControllerScript.GameOverFlag = true;
                return;
            }
        }
    }
}
