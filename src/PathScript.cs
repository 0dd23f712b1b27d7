/*
 * Draws the waypoint chain formed by this object's child transforms whenever the object is
 * selected in the editor. Lines join each waypoint to the previous one, with no closing line back
 * to the first, and a 0.9-radius wire sphere marks each waypoint.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class PathScript : MonoBehaviour {

	public List<Transform>path;
	public Color rayColor = Color.red;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnDrawGizmosSelected()
	{
		Gizmos.color = rayColor;
		// Includes the root itself, which is skipped, and all deeper descendants; the list is
		// rebuilt on every draw.
		Transform[] pathTransform = GetComponentsInChildren<Transform> ();
		path = new List<Transform>();
		foreach (Transform waypoint in pathTransform)
		{
			if (waypoint != transform)
			{
				path.Insert(path.Count, waypoint);
			}
		}
		for (int i = 0; i < path.Count; i++) 
		{
			Vector3 curr = path[i].position ;
			if (i > 0)
			{
			Vector3 prev = path[i - 1].position ;
			Gizmos.DrawLine(prev, curr);
			Gizmos.DrawWireSphere(curr,0.9f);
			}
			if (i == 0)
			{
				Gizmos.DrawWireSphere(curr,0.9f);
			}
		}
	}
}
