/*
 * Each frame keeps this object at height 200 directly above ShipBody's x and z. When rotation is
 * set, it also copies the main camera's yaw.
 */
using System;
using UnityEngine;
using System.Collections.Generic;    // without this you cannot use Lists.


[Serializable]
public class SunPositioning : MonoBehaviour
{
	// Properties
	public GameObject ShipBody;

	
	public bool rotation;
	
	public virtual void Update () {
		 
		transform.position = new Vector3(ShipBody.transform.position.x, 200, ShipBody.transform.position.z);
			
		if (rotation)
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, Camera.main.gameObject.transform.eulerAngles.y, transform.eulerAngles.z);
	}
}
