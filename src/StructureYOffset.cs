/*
 * Sets the object's world height to FixedYPosition once at Start and keeps its x and z; later
 * movement is not corrected.
 */
using System;
using UnityEngine;
using System.Collections.Generic;    // without this you cannot use Lists.


[Serializable]
public class StructureYOffset : MonoBehaviour
{
	public float FixedYPosition;
	
	public virtual void Start () {									
		
		transform.position = new Vector3(transform.position.x, FixedYPosition, transform.position.z);
		
	}
	
	
}
