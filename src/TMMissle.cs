/*
 * Homing missile driven by a frame counter. Speed ramps up, steering toward TargetObject starts
 * after 20 frames, and within 10 units it spawns dropitem, destroys the target and explodes.
 * Without a target it removes itself after 50 frames.
 */
using System;
using UnityEngine;
using System.Collections.Generic;    // without this you cannot use Lists.


[Serializable]
public class TMMissle : MonoBehaviour
{
	//properties
	public GameObject TargetObject;
	
	public GameObject Explosion;
	
	public bool exploded;
	
	
	public GameObject dropitem;
	
	//local Vars
	public int timer = 0;
	
	
	public float speed;
	
	
	public virtual void Start () {
	
	    
	}
	
	// Update is called once per frame
	
	public virtual void Update () {
		
		timer ++;
		
		// Integer division makes this a stepwise ramp: timer 0 gives 20 and timer 299 gives 119.
		// After that, speed stays at its last value.
		if ( timer < 300)
			speed = 20 + timer/3;
			
		var targetDistance = 0.0;
			
		if (TargetObject != null)
		{  
			targetDistance = Vector3.Distance(transform.position, TargetObject.transform.position);
		}
		else
		{
			if ( timer > 50 )
				Destroy(this.gameObject);	
		}
		
		if ( targetDistance < 10 && !exploded )
		{
			exploded = true;
			
			GameObject o = (GameObject)Instantiate(dropitem, transform.position, transform.rotation);
			o.SetActive(true);
			
			Destroy(TargetObject);
			
			if ( Explosion != null )
			{	
				GameObject clone = (GameObject)Instantiate(Explosion, transform.position, Quaternion.identity);
				clone.gameObject.SetActive(true);	
				
				Destroy(this.gameObject);
			}
		}
		
		transform.Translate(Vector3.forward * Time.deltaTime * speed);
		
		if ( TargetObject == null )
			return;
		
		Vector3 Pos = TargetObject.transform.position;
		
		var tgRotation = Quaternion.LookRotation(new Vector3(Pos.x, Pos.y, Pos.z) - transform.position);
		
		// The first 20 frames fly straight along the launch heading; after that the missile turns
		// toward the target at a rate of Time.deltaTime * 4.
		if ( timer > 20 )
			transform.rotation = Quaternion.Slerp(transform.rotation, tgRotation, Time.deltaTime * 4);
		
		
	}
	
		

	
}
