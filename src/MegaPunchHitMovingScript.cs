using UnityEngine;

public class MegaPunchHitMovingScript : MonoBehaviour {
	

	void Awake () {
		
		// The projectile removes itself after 15 seconds whether or not it hits anything.
		Destroy (this.gameObject, 15);
	}
	
	void FixedUpdate () {	
	
		// Translate works in local space by default, so its own forward is Vector3.forward.
		transform.Translate (Vector3.forward * 70 * Time.deltaTime);
		
	}
	

}
