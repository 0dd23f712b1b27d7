using UnityEngine;

/// <summary>
/// Start and Update are empty, so this adds no behaviour itself.
/// </summary>
public class PoisonGasScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
