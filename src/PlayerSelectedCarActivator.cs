/*
 * In single-player only, it shows the saved car among three scene cars and hides the other two.
 * SelectedCar defaults to 1. A value outside 1 to 3 changes no object, so all three stay as placed
 * in the scene.
 */
using UnityEngine;

public class PlayerSelectedCarActivator : MonoBehaviour
{
    public GameObject PlayerCar1, PlayerCar2, PlayerCar3;

    void Start()
    {
        if(MultiPlayerSceneFlag.multiPlayerFlag == false)
        {
            if (PlayerPrefs.GetInt("SelectedCar", 1) == 1)
            {
                PlayerCar1.SetActive(true);
                PlayerCar2.SetActive(false);
                PlayerCar3.SetActive(false);
            }

            if (PlayerPrefs.GetInt("SelectedCar", 1) == 2)
            {
                PlayerCar1.SetActive(false);
                PlayerCar2.SetActive(true);
                PlayerCar3.SetActive(false);
            }

            if (PlayerPrefs.GetInt("SelectedCar", 1) == 3)
            {
                PlayerCar1.SetActive(false);
                PlayerCar2.SetActive(false);
                PlayerCar3.SetActive(true);
            }
        }

    }

    
}
