/*
 * While ResizeFlag is set, each frame sets every GuiObjects entry's world y to a preset for
 * near-4:3 or near-3:2 screens, keeping x and z. Start sets the flag and starts Resizing, which
 * clears it eight seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class GrassLandMultiPlayerResolutionGuiAdjustment : MonoBehaviour {
	
	public float currentResolution;
	public UnityEngine.RectTransform[] GuiObjects;
	public float[] YpositionsFourRatioThree;
	public float[] YpositionsThreeRatioTwo;
	public bool ResizeFlag;

	public IEnumerator Resizing()
	{
		yield return new WaitForSeconds (8);
		ResizeFlag = false;
	}

	void Start () {
		ResizeFlag = true;
		StartCoroutine ("Resizing");
	}

	void Update () {
		if (ResizeFlag) {
			currentResolution = (float)Screen.width / Screen.height;

			// The ratio is width over height, so 1024x768 gives 1.333 and uses the 4:3 presets.
			// Ratios outside both bands change nothing.
			if((currentResolution>= 1.32)&&(currentResolution<= 1.34))
			{
				for (int i=0; i<GuiObjects.Length;i++)
				{
					GuiObjects[i].transform.position = new Vector3(GuiObjects[i].transform.position.x,YpositionsFourRatioThree[i],GuiObjects[i].transform.position.z);
				}
			}
			if((currentResolution>= 1.49)&&(currentResolution<= 1.51))
			{
				for (int i=0; i<GuiObjects.Length;i++)
				{
					GuiObjects[i].transform.position = new Vector3(GuiObjects[i].transform.position.x,YpositionsThreeRatioTwo[i],GuiObjects[i].transform.position.z);
				}
			}
		}
	}
}
