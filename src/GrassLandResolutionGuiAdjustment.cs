/*
 * Repositions GUI elements vertically for 4:3 and 3:2 displays during the first eight seconds
 * after Start, then stops. Resizing, started by name from Start, clears ResizeFlag after the wait,
 * which ends the per-frame adjustment in Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class GrassLandResolutionGuiAdjustment : MonoBehaviour {
	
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
			
			if((currentResolution>= 1.32)&&(currentResolution<= 1.34))
			{
				for (int i=0; i<GuiObjects.Length;i++)
				{
					GuiObjects[i].transform.position = new Vector3(GuiObjects[i].transform.position.x,YpositionsFourRatioThree[i],GuiObjects[i].transform.position.z);
				}
			}
			// 960x640 gives 1.5 and selects these presets. YpositionsThreeRatioTwo needs an entry
			// for every GuiObjects index.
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
