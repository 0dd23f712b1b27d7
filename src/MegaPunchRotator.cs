using UnityEngine;

public class MegaPunchRotator : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {
	
		// Turns 4 degrees per frame, so the spin speed depends on the frame rate.
		gameObject.transform.Rotate (new Vector3 (0, 4, 0));
	
	}
}
