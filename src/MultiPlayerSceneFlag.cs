using UnityEngine;

/// <summary>
/// Holds whether the multiplayer mode is active.
/// </summary>
public class MultiPlayerSceneFlag : MonoBehaviour {
	
	/// <summary>
	/// Static, so the mode survives scene loads and any script can read it.
	/// </summary>
	public static bool multiPlayerFlag;

	public bool showflagvalue;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the static flag into a field so it can be seen in the Inspector.
		showflagvalue = multiPlayerFlag;
	}
}
