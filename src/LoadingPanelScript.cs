/*
 * Spins the loading car image 4 degrees about its z axis every frame.
 */
using UnityEngine;

public class LoadingPanelScript : MonoBehaviour {

	public GameObject LoadingCarImage;
	
	void Update () 
    {
        LoadingCarImage.transform.Rotate(new Vector3(0, 0, -4));
	}
}
