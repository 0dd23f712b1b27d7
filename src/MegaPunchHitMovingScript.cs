using UnityEngine;

public class MegaPunchHitMovingScript : MonoBehaviour {
	

	void Awake () {
		
		// The projectile removes itself after 15 seconds whether or not it hits anything.
		Destroy (this.gameObject, 15);
	}
	
	void FixedUpdate () {	
	
		// Translate works in local space by default, so passing transform.forward can bend the
		// path once the object is rotated.
		transform.Translate (transform.forward * 70 * Time.deltaTime);
		
	}
	

}
