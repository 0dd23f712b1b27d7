using UnityEngine;

/// <summary>
/// Spins 2 degrees about Y each frame, so speed depends on frame rate.
/// </summary>
public class ShieldRotatorScript : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		this.gameObject.transform.Rotate(0, 2.0f, 0);
	}
}
