/*
 * Player-launched missile with a chase camera. At Start it takes NodeSystem.TorpedoTarget as its
 * target and puts StrategyCam at a random spot within ±50 on x and z at height 10. Update steers
 * the camera and missile, then ends the flight. It ends when the missile drops below -10, when it
 * loses its target, or when it comes within 10 units of the target and takes 8000 health from it.
 * Each ending sets NodeSystem.StrategyCamFallback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;    // without this you cannot use Lists.


[Serializable]
public class Tomahawk : MonoBehaviour
{
	//properties
	public GameObject TargetObject;
	
	public GameObject Explosion;
	
	public bool exploded;
	
	
	
	//local Vars

	public float speed;
	
	public GameObject StrategyCam;
	
	public float posx = 0;
	
	
	public int timer;
	
	public virtual void Start () {
	
	    posx = 0;
		
		TargetObject = NodeSystem.TorpedoTarget;
		
		// LookAt runs before the camera is moved, so the first aim comes from the old position;
		// Update re-aims every frame.
		StrategyCam.transform.LookAt(transform.position);
		
		StrategyCam.transform.position = new Vector3(transform.position.x + UnityEngine.Random.Range(-50, 50), 10, transform.position.z + UnityEngine.Random.Range(-50, 50));
	}
	
	// Update is called once per frame
	
	public virtual void Update () {
		
		// Horizontal touch velocity swings the camera's side offset. Dividing by 200 damps it, and
		// passing ±50 snaps it back to 0.
		posx += NodeSystem.TouchVelocity.x / 200;
		
		
		if ( Mathf.Abs(posx) > 50 )
			posx = 0;
		
		StrategyCam.transform.LookAt(transform.position);
		
		// For the first 30 frames the camera only turns; after that it eases toward a point 2 up
		// and 2 along z from the missile, plus the posx side offset.
		if ( timer > 30 )
			StrategyCam.transform.position = Vector3.Lerp(StrategyCam.transform.position, transform.position +  new Vector3(posx, 2, 2), Time.deltaTime * 1);
			
		
		timer ++;
		
		// Integer division: speed rises by 1 every 15 frames, from 11 up to 24 at timer 199, then
		// stays.
		if ( timer < 200)
			speed = 11 + timer/15;
			
						
		if ( transform.position.y < -10 && Explosion != null )
		{	
			GameObject clone = (GameObject)Instantiate(Explosion, transform.position, Quaternion.identity);
			clone.gameObject.SetActive(true);	
			
			Destroy(this.gameObject);
			
			NodeSystem.StrategyCamFallback = true;
		}
			
		
		double targetDistance = 0.0;
			
		Quaternion tgRotation = default(Quaternion);
			
		if (TargetObject != null)
		{  
			targetDistance = Vector3.Distance(transform.position, TargetObject.transform.position);
			
			Vector3 Pos = TargetObject.transform.position;
			
			tgRotation = Quaternion.LookRotation(new Vector3(Pos.x, Pos.y, Pos.z) - transform.position);
		}
		else
		{
			if ( timer > 50 )
			{
				Destroy(this.gameObject);
				NodeSystem.StrategyCamFallback = true;
			}
		}
		
		if ( targetDistance < 10 && !exploded )
		{
			exploded = true;
			
			if ( TargetObject != null )
			   ((health)TargetObject.GetComponent(typeof(health))).Health = ((health)TargetObject.GetComponent(typeof(health))).Health - 8000;
			
			if ( Explosion != null )
			{	
				GameObject clone = (GameObject)Instantiate(Explosion, transform.position, Quaternion.identity);
				clone.gameObject.SetActive(true);	
				
				NodeSystem.StrategyCamFallback = true;
				
				Destroy(this.gameObject);
			}
		}
		
		transform.Translate(Vector3.forward * Time.deltaTime * speed);
		
		
		// Steering happens only above height 1 and after 20 frames, so the missile first flies out
		// along its launch heading.
		if ( timer > 20 )
			if ( transform.position.y > 1 )
				transform.rotation = Quaternion.Slerp(transform.rotation, tgRotation, Time.deltaTime * 3);
		
		
	}
	
		

	
}
