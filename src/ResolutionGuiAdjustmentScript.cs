/*
 * Moves assigned UI elements to heights that depend on the aspect ratio. Each frame it computes
 * width/height (1024x768 gives 1.333), and near 4:3 or 3:2 it sets each element's world y from the
 * matching array, which must be at least as long as GuiObjects. Other ratios leave positions
 * unchanged. ResizeFlag is cleared three seconds after Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResolutionGuiAdjustmentScript : MonoBehaviour {

	public RectTransform[] GuiObjects;
	public float[] YpositionsFourRatioThree;
	public float[] YpositionsThreeRatioTwo;
	public float currentResolution;
	public bool ResizeFlag;
	public IEnumerator Resizing()
	{
		yield return new WaitForSeconds (3);
		ResizeFlag = false;
	}
	// Use this for initialization
	void Start () {
		ResizeFlag = true;
		StartCoroutine ("Resizing");
	}
	
	// Update is called once per frame
	void Update ()
	{

		
		currentResolution =(float)Screen.width /Screen.height;
		if (currentResolution >= 1.32 && currentResolution <= 1.34)
		{
			for (int i = 0; i < GuiObjects.Length; i++) 
			{
				GuiObjects[i].position = new Vector3(GuiObjects[i].position.x,YpositionsFourRatioThree[i],GuiObjects[i].position.z);
			}
		}
		if (currentResolution >= 1.49 && currentResolution <= 1.51)
		{
			for (int i = 0; i < GuiObjects.Length; i++) 
			{
				GuiObjects[i].position = new Vector3(GuiObjects[i].position.x,YpositionsThreeRatioTwo[i],GuiObjects[i].position.z);
			}
		}
	}
}
