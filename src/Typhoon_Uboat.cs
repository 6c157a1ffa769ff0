/*
 * Enemy submarine AI. It wanders between random waypoints, closes in on and torpedoes the player's
 * ship, and shows a radar icon for the player to lock on. Heavy checks run on a slow tick every
 * 501 frames: waypoint timing, ShipDistance, mesh visibility and the alive flag. Between ticks
 * these values stay as they were. Steering, movement, firing and signal updates run every frame,
 * but movement, firing and signals only happen while the health component reports the sub is not
 * sinking.
 */
using System;
using UnityEngine;
using System.Collections.Generic;    // without this you cannot use Lists.


[Serializable]
public class Typhoon_Uboat : MonoBehaviour
{
	//properties
	public int EnemyCLASS;
	
	public Vector3 NewPosition;
	
	public float ShipDistance = 0;
	
	
	public int updateTimer = 0;
	
	public GameObject MainShip;
	public GameObject MeshObject;
	
	
	public bool Convoy;
		
	public Texture SignalGUI;
	public Texture LockAbleGUI;
	public Texture IsLocedGUI;
	
	
	public int postimer = 0;
	public int postimer_intervall;
	
	
	public float speed;
	
	public GameObject script;
	
	
	public float CurrentHealth;
	
	
	
	public bool Stationary;
	private bool isAlive;
	
	public GameObject Torpedo;
	public float GrobeDistance;
	public int TorpedoTimer;
	public int TorpedoReloadTime;

	
	public GUISkin GUIcustomSkin;
	
	
	public Texture[] Uboat_Signal;
	public int SI;
	
	
	public Texture[] Uboat_Height;
	public int UI;
	
	public int signaltimer;
	
	public float kezdeti, vege, v;
	public float Range;
	
	public float MainShipDepth;
	
	public float I;
	
	
	public virtual void Start () {
	
		TorpedoReloadTime = 800;
		
		// Random.Range with ints excludes the maximum, so the class is 1 to 8 and the start depth
		// is -50 to -16.
		EnemyCLASS = UnityEngine.Random.Range(1, 9);
		NewPosition = new Vector3(UnityEngine.Random.Range(-2500, 2500), UnityEngine.Random.Range(-50, -15), UnityEngine.Random.Range(-2500, 2500));
		
		postimer_intervall = 50;
		MeshObject.SetActive(false);
		speed = 2.4f;
		
		ShipDistance = 1000;
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		updateTimer ++;
		
		// postimer advances once per slow tick, so postimer_intervall counts ticks, not frames.
		// The first waypoint change comes after 51 ticks, and later ones after 300 to 499 ticks.
		// TorpedoWeaponSystem sets postimer to 1000 to force a change on the next tick.
		if ( updateTimer > 500 )
		{
			postimer ++;
			
			if ( postimer > postimer_intervall )
			{
				NewPosition = new Vector3(UnityEngine.Random.Range(-2000, 2000), UnityEngine.Random.Range(-50, -2), UnityEngine.Random.Range(-2000, 2000));
				postimer_intervall = UnityEngine.Random.Range(300, 500);
				
				postimer = 0;
			}
			
			updateTimer = 0;
			
			ShipDistance = Vector3.Distance(transform.position, MainShip.transform.position);
		    
			if ( ShipDistance < 500 )
				MeshObject.SetActive(true);
			else
				MeshObject.SetActive(false);
			
		    // isAlive defaults to false, so the sub only turns, without moving or firing, until
		    // the first slow tick sets this flag.
		    if ( !((health)gameObject.GetComponent(typeof(health))).divedowntodeath )
			    isAlive = true;
			else
				isAlive = false;
		}
		
		
		
		// The turn toward NewPosition runs even when the sub is not alive, at a very slow rate of
		// Time.deltaTime * 0.02.
		var rotation = Quaternion.LookRotation(NewPosition - transform.position); 
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 0.02f); 
		
		
		if ( isAlive )
		{
			
			if ( ShipDistance > 70 && !Stationary )
		    	transform.Translate(Vector3.forward * Time.deltaTime * speed);
			
			
			// The depth is capped at -2 so a living sub never rises higher.
			if ( transform.position.y > -2 )
				transform.position = new Vector3(transform.position.x, -2, transform.position.z);
			
		    TorpedoWeaponSystem();
			
			if ( !NodeSystem.SilentMode )
			    SignalUpdater();
		}
	}
	
	
	
	/// <summary>
	/// Within 450 units, the sub heads for the ship's x and z at its own depth and fires once
	/// TorpedoTimer passes TorpedoReloadTime: 801 frames with the value set in Start. In silent
	/// mode it fires only inside SilentMode_detectionrange. Each torpedo gets this sub as its
	/// RootShip. Farther out, postimer is set to 1000 so a new wander waypoint is picked.
	/// </summary>
	public virtual void TorpedoWeaponSystem()
	{
		if ( ShipDistance < 450)
		{
		    NewPosition = new Vector3(MainShip.transform.position.x, transform.position.y, MainShip.transform.position.z);
	
	
		    TorpedoTimer ++;
			
		    if ( TorpedoTimer > TorpedoReloadTime )
		    {
		    	TorpedoTimer = 0;
		    	if ( this.Torpedo != null )
				{
				if ( !NodeSystem.SilentMode )
				{
				    GameObject file = (GameObject)Instantiate(this.Torpedo, transform.position, transform.rotation);
					file.gameObject.SetActive(true);

				    ((EnemyTorpedo)file.gameObject.GetComponent(typeof(EnemyTorpedo))).RootShip = this.gameObject;
					   
				}
				else
				{
					if ( ShipDistance < NodeSystem.SilentMode_detectionrange)
					{
						
				        GameObject file = (GameObject)Instantiate(this.Torpedo, transform.position, transform.rotation);
			     		file.gameObject.SetActive(true);

			     		((EnemyTorpedo)file.gameObject.GetComponent(typeof(EnemyTorpedo))).RootShip = this.gameObject;
				        
					}
						
				}
				}
		    }
		}
		else
			postimer = 1000;
		
		
	}
	
	public virtual void SignalUpdater()
	{
		
		///// Singal Updater
		signaltimer ++;
		
		
		
		// Runs every 71 frames.
		if ( signaltimer > 70)
		{
			signaltimer = 0;
			
			
			
			// Closer means a stronger signal index. For example, a distance of 120 gives 10 - 2.4,
			// which truncates to 7. Distances from 0 to 499 give 1 to 10, so Uboat_Signal is
			// indexed up to 10. At 500 or more, SI keeps its previous value.
			if ( ShipDistance < 500 )
			   SI = (int)(10 - Mathf.Abs(ShipDistance/50));
			
			
			
			v = NodeSystem.TargetingSensivity;
			
			MainShipDepth = MainShip.transform.position.y;
			
			kezdeti = transform.position.y + v * 5 + v/2;
			vege = transform.position.y - v * 5 + v/2;
			
			if ( MainShip.transform.position.y < kezdeti )
			{
				if ( MainShip.transform.position.y > vege )
				{
					var pont = MainShipDepth - kezdeti;
					var Tavolsagok = vege - kezdeti;
					
					I = pont/Tavolsagok * 10;
					
					if ( I < 10 && I > 0 )
						UI = (int)Mathf.Abs(I);
					
				}
			    else
			    {
				    if ( MainShip.transform.position.y < vege )
				       UI = 10;
			    }
			
			}
			else
			{
				if ( MainShip.transform.position.y > kezdeti )
			       UI = 0;
				   
				if ( MainShip.transform.position.y < vege )
			       UI = 10;
			}
			
		}
		
		
	}
	
	
	
	public virtual void OnGUI ()
	{

		GUI.skin = GUIcustomSkin;
		
		GUI.depth = 2;
		
		// The icon is drawn only within radar range, outside silent mode and while the trader
		// window is closed, and only while the sub has health above 0.
		if (ShipDistance < NodeSystem.Radar_Range && !NodeSystem.SilentMode && !NodeSystem.TraderWindowIsOn )
		{
			CurrentHealth = ((health)transform.GetComponent(typeof(health))).Health;
			
			if ( CurrentHealth > 0 )
			{
				float size = Screen.width * 0.08f;
			
				Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
		
			    if (pos.z <= 0)
					return;
			
			
			
			    // An unlocked sub shows its signal icon. Within targeting range it also shows the
			    // depth icon and an invisible button. The button locks the sub as the torpedo
			    // target only when UI is 5, meaning the ship is at the sub's depth. Otherwise the
			    // button orders the ship to dive to the sub's depth and posts that depth, to one
			    // decimal, as a message.
			    if ( NodeSystem.TorpedoTarget != gameObject )
				{
					
					GUI.DrawTexture(new Rect(pos.x - size * 0.5f, Screen.height - pos.y - size*0.5f, size, size), Uboat_Signal[SI]);
					
					
					if ( ShipDistance < NodeSystem.Targeting_Range )
				    {
					    GUI.DrawTexture(new Rect(pos.x - size * 0.5f, Screen.height - pos.y - size*0.5f, size, size), Uboat_Height[UI]);
						
						if ( UI == 5 )
						{
					       if ( GUI.Button(new Rect(pos.x - size * 0.5f, Screen.height - pos.y - size*0.5f, size, size), "") )
						       NodeSystem.TorpedoTarget = gameObject;
						}
						else
						{
							if ( GUI.Button(new Rect(pos.x - size * 0.5f, Screen.height - pos.y - size*0.5f, size, size), "") )
							{
								ShipController.target_depth = transform.position.y;
								ShipController.depht_controll_bybutton = true;
								
								NodeSystem.ItemGetString = "潜至: " + transform.position.y.ToString("F1") + " 米";
							}
						}
				    }
			    }
			    else
			    {
				    // The locked sub shows the lock icon, and the lock is dropped once
				    // ShipDistance exceeds the targeting range.
				    GUI.DrawTexture(new Rect(pos.x - size * 0.5f, Screen.height - pos.y - size*0.5f, size, size), IsLocedGUI);
					
					if ( ShipDistance > NodeSystem.Targeting_Range )
				        NodeSystem.TorpedoTarget = null;
			    }	
			}
		}
		
		
		
	    
	}
}
