using UnityEngine;

/// <summary>
/// Turns 1 degree per frame, opposite in direction to the shield and nitro spinners.
/// </summary>
public class StoreMenuCarRotator : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		this.gameObject.transform.Rotate(new Vector3(0, -1f, 0));
	}
}
