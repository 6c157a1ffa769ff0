/*
 * Player torpedo. Start rolls its damage, takes its speed from NodeSystem and keeps the collider
 * off. After 140 frames, if the target is alive, it homes on the target and enables the collider.
 * It hits within 7 units of the target or on any collision. It removes itself when it surfaces
 * above y 0 or after 2500 frames. OnGUI labels it on screen with its distance to the target.
 */
using System;
using UnityEngine;
using System.Collections.Generic;    // without this you cannot use Lists.


[Serializable]
public class Torpedo : MonoBehaviour
{
	//local variables
	
	public int torpedo_timer;
	
	public GameObject target_Object_for;
	
	public float distance;
	
	public float speed = 0;
	
	public GameObject Explosion;
	
	
	public Texture TorpedoGUI;
	
	public float Damage;
	
	public GUISkin GUIcustomSkin;
		
	
	private bool collosion = false;
	
	
	public virtual void Start () {
	
		// Damage is rolled once between 0.65 and 1.1 times TorpedoDamage. For example, 100 gives
		// 65 to 110, and the boost multiplies that to 260 to 440.
		if ( NodeSystem.Tech_TorpedoDamageBoost )
			Damage = UnityEngine.Random.Range(NodeSystem.TorpedoDamage * 0.65f, NodeSystem.TorpedoDamage * 1.1f) * 4;
		else
			Damage = UnityEngine.Random.Range(NodeSystem.TorpedoDamage * 0.65f, NodeSystem.TorpedoDamage * 1.1f);
		
		
		collider.enabled = false;
		
		// Starting at 1000 keeps the proximity checks false until a real distance has been
		// measured.
		distance = 1000;
		
		speed = NodeSystem.TorpedoSpeed;
		
		if ( ShipController.TargetGameObject != null )
			target_Object_for = NodeSystem.TorpedoTarget;
	}
	
	
	public virtual void OnGUI()
	{
		float size = Screen.width * 0.09f;
		
		Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
		
		// A z at or below 0 means the torpedo is behind the camera, so nothing is drawn.
		// Screen.height - pos.y turns the bottom-up screen y into the top-down GUI y.
		if (pos.z <= 0)  return;
		
		if ( target_Object_for )
		{
			if ( ((health)target_Object_for.GetComponent(typeof(health))).Health > 0 )
				GUI.Label(new Rect(pos.x + Screen.width * 0.015f, Screen.height - pos.y, 200, 200), "           " + distance.ToString("F1") + "m");
		}
		else
			GUI.Label(new Rect(pos.x + Screen.width * 0.015f, Screen.height - pos.y, 200, 200), "           " + "No Target");
        
		 GUI.DrawTexture(new Rect(pos.x, Screen.height - pos.y, size, size), TorpedoGUI);
	}
	
	
	public virtual void Update () {
		
		torpedo_timer ++;
				
		// Until frame 140, or while the target is missing or dead, the torpedo runs straight and
		// re-reads the shared target each frame. The 0.8 turn rate makes its homing slow.
		if (torpedo_timer > 140 && target_Object_for && ((health)target_Object_for.GetComponent(typeof(health))).Health > 0 )
		{
			Quaternion trg_rotation;
			
			trg_rotation = Quaternion.LookRotation(target_Object_for.transform.position - transform.position);
			
			transform.rotation = Quaternion.Slerp(transform.rotation, trg_rotation, Time.deltaTime * 0.8f);
			
			collider.enabled = true;
		}
		else
		{
			target_Object_for = NodeSystem.TorpedoTarget;	
		}
		
		transform.Translate(Vector3.forward * Time.deltaTime * speed);
		
		// distance is refreshed only while a target exists; otherwise the last measured value
		// stays.
		if ( target_Object_for != null )
			distance = Vector3.Distance(transform.position, target_Object_for.transform.position);
		
		
		if ( collosion )
		{	
			if (distance < 15 && target_Object_for != null && ((health)target_Object_for.GetComponent(typeof(health))).Health > 0 )
				((health)target_Object_for.GetComponent(typeof(health))).Health = ((health)target_Object_for.GetComponent(typeof(health))).Health - UnityEngine.Random.Range(NodeSystem.TorpedoDamage/2, NodeSystem.TorpedoDamage);
		}
			
		// A hit posts the damage text to NodeSystem.ItemGetString, subtracts the rolled Damage
		// from the target's health and spawns the explosion before removing the torpedo.
		if ( distance < 7 && target_Object_for != null )
		{
			
			NodeSystem.ItemGetString = "- " + Damage.ToString("F0") + " Sp";
			
			if ( target_Object_for != null )
			    ((health)target_Object_for.GetComponent(typeof(health))).Health = ((health)target_Object_for.GetComponent(typeof(health))).Health - Damage;
			
			if ( Explosion != null )
			{	
				GameObject clone = (GameObject)Instantiate(Explosion, transform.position, Quaternion.identity);
				clone.gameObject.SetActive(true);
				Destroy(this.gameObject);
			}
			
			Destroy(this.gameObject);
		}
		
		
		if ( transform.position.y > 0 || torpedo_timer > 2500 )
		{	
			Destroy(this.gameObject);
		}
		
		
		if ( target_Object_for == null && NodeSystem.TorpedoTarget != null )
		{
			target_Object_for = NodeSystem.TorpedoTarget;
		}
		
	}
	
	/// <summary>
	/// Any collision, whatever was hit, spawns the explosion and destroys the torpedo.
	/// </summary>
	public virtual void OnCollisionEnter (Collision @object)
	{
		print("Torpedo Hitted " + @object.gameObject.name);	
		
		collosion = true;
		
		if ( Explosion != null )
		{	
			GameObject clone = (GameObject)Instantiate(Explosion, transform.position, Quaternion.identity);
			clone.gameObject.SetActive(true);
			
			print("Explosion At Collider");
			
			Destroy(this.gameObject);
		}
		
		Destroy(this.gameObject);
		
	}
}
