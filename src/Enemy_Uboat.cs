/*
 * Drives an enemy submarine that wanders between random underwater waypoints, turns to chase and
 * torpedo the main ship when it comes close, and draws a marker the player can click. Update
 * counts frames and, every 501st frame, refreshes ShipDistance, mesh visibility and the alive flag
 * from the health component; the other methods read that cached distance between refreshes.
 * TorpedoWeaponSystem runs each frame while alive, SignalUpdater also needs silent mode off, and
 * OnGUI draws from the SI and UI indices that SignalUpdater computes. The torpedo target and the
 * dive depth are shared through static NodeSystem and ShipController fields.
 */
using UnityEngine;

[System.Serializable]
public class Enemy_Uboat : MonoBehaviour
{
	/// <summary>
	/// Class from 1 to 8, drawn in Start; it scales speed, torpedo range (class times 80) and the
	/// reload delay.
	/// </summary>
	public int EnemyCLASS;
	public Vector3 NewPosition;
	public float ShipDistance;
	/// <summary>
	/// Frame counter; the distance, visibility and waypoint work in Update runs only when it passes
	/// 500.
	/// </summary>
	public int updateTimer;
	public GameObject MainShip;
	public GameObject MeshObject;
	public bool Convoy;
	public Texture SignalGUI;
	public Texture LockAbleGUI;
	public Texture IsLocedGUI;
	/// <summary>
	/// Counts distance refreshes, not frames; TorpedoWeaponSystem sets it to 1000 to force a new
	/// waypoint at the next refresh.
	/// </summary>
	public int postimer;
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
	/// <summary>
	/// Indexed by SI, which SignalUpdater keeps between 0 and 10.
	/// </summary>
	public Texture[] Uboat_Signal;
	public int SI;
	/// <summary>
	/// Indexed by UI, 0 to 10, where 5 means the main ship sits at about this boat's depth.
	/// </summary>
	public Texture[] Uboat_Height;
	public int UI;
	public int signaltimer;
	public float kezdeti;
	public float vege;
	public float v;
	public float Range;
	public float MainShipDepth;
	public float I;
	
	

	// Use this for initialization
	public virtual void Start ()
	{
		// Reads EnemyCLASS before the next line draws it, so the delay comes from the class the
		// component already holds; class 4 gives 3000 - 600 = 2400 frames.
		TorpedoReloadTime = (3000 - (EnemyCLASS * 150));
		// The int overload excludes the upper bound, so the class is 1 to 8.
		EnemyCLASS = Random.Range(1, 9);
		// The y range -50 to -3 keeps the first waypoint underwater.
		NewPosition = new Vector3((float)Random.Range(- 2500, 2500), (float)Random.Range(- 50, - 2), (float)Random.Range(- 2500, 2500));
		postimer_intervall = 50;
		// Hidden until a distance refresh finds the main ship within 500.
		MeshObject.SetActive(false);
		// Class 1 gives a speed of 0.2 to 0.3, class 8 gives 0.2 to 2.4.
		speed = Random.Range(0.2f, EnemyCLASS * 0.3f);
		// Treats the ship as far away until the first refresh measures it.
		ShipDistance = 1000;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		updateTimer++;
		if (updateTimer > 500)
		{
			postimer++;
			// The interval starts at 50 refreshes, then 300 to 499; each refresh is 501 frames
			// apart.
			if (postimer > postimer_intervall)
			{
				NewPosition = new Vector3((float)Random.Range(- 2000, 2000), (float)Random.Range(- 50, - 2), (float)Random.Range(- 2000, 2000));
				postimer_intervall = Random.Range(300, 500);
				postimer = 0;
			}
			updateTimer = 0;
			ShipDistance = Vector3.Distance(base.transform.position, MainShip.transform.position);
			if (ShipDistance >= 500)
			{
				MeshObject.SetActive(false);
			}
			else
			{
				MeshObject.SetActive(true);
			}
			// Once health reports the dive to death, movement, torpedoes and signal updates stop.
			if ((gameObject.GetComponent(typeof(health)) as health).divedowntodeath == false)
			{
				isAlive = true;
			}
			else
			{
				isAlive = false;
			}
		}
		// Steering runs even when dead; the 0.02 rate makes turns very slow.
		Quaternion rotation = Quaternion.LookRotation((NewPosition -base.transform.position));
		base.transform.rotation = Quaternion.Slerp(base.transform.rotation, rotation, Time.deltaTime * 0.02f);
		if (isAlive)
		{
			if (ShipDistance > 70 && (Stationary == false))
			{
				base.transform.Translate(Vector3.forward * Time.deltaTime * speed);
			}
			// Clamps depth to -2 so the boat never surfaces.
			if (base.transform.position.y > - 2)
			{
				Vector3 position = base.transform.position;
				position.y = -2;
				base.transform.position = position;
			}
			TorpedoWeaponSystem();
			if (NodeSystem.SilentMode == false)
			{
				SignalUpdater();
			}
		}
	}
	
	
	
	public virtual void TorpedoWeaponSystem()
	{
		// Engage range is EnemyCLASS times 80, e.g. 240 for class 3, measured against the cached
		// distance.
		if (ShipDistance < EnemyCLASS * 80)
		{
			if (MainShip.transform.position.y > - 30)
			{
				// Aims at the ship's x and z but keeps the boat's own depth.
				NewPosition = new Vector3(MainShip.transform.position.x, base.transform.position.y, MainShip.transform.position.z);
				TorpedoTimer++;
				if (TorpedoTimer > TorpedoReloadTime)
				{
					TorpedoTimer = 0;
					if (this.Torpedo != null)
					{
						if (NodeSystem.SilentMode == false)
						{
							GameObject targetTorpedoS;
							targetTorpedoS = Instantiate(this.Torpedo, base.transform.position, base.transform.rotation) as GameObject;
							targetTorpedoS.gameObject.SetActive(true);
							(targetTorpedoS.gameObject.GetComponent(typeof(EnemyTorpedo)) as EnemyTorpedo).RootShip = gameObject;
						}
						else
						{
							// In silent mode a torpedo is launched only inside the detection
							// range.
							if (ShipDistance < NodeSystem.SilentMode_detectionrange)
							{
								GameObject targetTorpedoH;
								targetTorpedoH = Instantiate(this.Torpedo, base.transform.position, base.transform.rotation) as GameObject;
								targetTorpedoH.gameObject.SetActive(true);
								(targetTorpedoH.gameObject.GetComponent(typeof(EnemyTorpedo)) as EnemyTorpedo).RootShip = gameObject;
							}
						}
					}
				}
			}
			else
			{
				// A value past any interval makes the next refresh in Update pick a random
				// waypoint, ending the chase.
				postimer = 1000;
			}
		}
		else
		{
			postimer = 1000;
		}
	}
	
	
	
	public virtual void SignalUpdater()
	{
		signaltimer++;
		// Runs on every 71st alive frame.
		if (signaltimer > 70)
		{
			signaltimer = 0;
			if (ShipDistance < 500)
			{
				// At 320 units this gives 10 - 6.4 = 3.6, so SI 3; closer boats give larger
				// indices. Beyond 500, SI keeps its last value.
				SI = (int)(10 - Mathf.Abs(ShipDistance / 50));
			}
			v = NodeSystem.TargetingSensivity;
			MainShipDepth = MainShip.transform.position.y;
			// The window runs from 5.5 v above to 4.5 v below this boat's depth.
			kezdeti = base.transform.position.y + (v * 5) + (v / 2);
			vege = base.transform.position.y - (v * 5) + (v / 2);
			if (MainShip.transform.position.y < kezdeti)
			{
				if (MainShip.transform.position.y > vege)
				{
					float depthIntoWindow = MainShipDepth - kezdeti;
					float windowHeight = vege - kezdeti;
					// With v = 2 and the boat at -20, the window is -9 to -29, and a ship at -19
					// gives (-10)/(-20)*10 = 5. In general I = 5.5 + (boat y - ship y)/v, so UI is
					// 5 while the ship is within half a v of the boat's depth.
					I = depthIntoWindow / windowHeight * 10;
					if ((I < 10) && (I > 0))
					{
						UI = (int)Mathf.Abs(I);
					}
					return;
				}
			}
			// A ship above the window shows 0, and a ship below it shows 10.
			if (MainShip.transform.position.y > kezdeti)
			{
				UI = 0;
			}
			if (MainShip.transform.position.y < vege)
			{
				UI = 10;
			}
		}
	}
	
	
	
	public virtual void OnGUI()
	{
		GUI.skin = GUIcustomSkin;
		GUI.depth = 2;
		if (ShipDistance < NodeSystem.Radar_Range)
		{
			if (NodeSystem.SilentMode == false)
			{
				if (NodeSystem.TraderWindowIsOn == false)
				{
					CurrentHealth = ((transform.GetComponent(typeof(health)) as health).Health);
					if (CurrentHealth > 0)
					{
						float s;
						// The icon is 8 percent of screen width and centred on the boat; GUI y
						// counts from the top, so the screen y is flipped.
						s = Screen.width * 0.08f;
						Vector3 targetGUIpos;
						targetGUIpos = Camera.main.WorldToScreenPoint(transform.position);
						// A positive z means the boat is in front of the camera.
						if (targetGUIpos.z > 0)
						{
							if (NodeSystem.TorpedoTarget != gameObject)
							{
								GUI.DrawTexture(new Rect((targetGUIpos.x - (s * 0.5f)), (Screen.height - targetGUIpos.y - (s * 0.5f)), s, s), Uboat_Signal[SI]);
								if (ShipDistance < NodeSystem.Targeting_Range)
								{
									GUI.DrawTexture(new Rect((targetGUIpos.x - (s * 0.5f)), (Screen.height - targetGUIpos.y - (s * 0.5f)), s, s), Uboat_Height[UI]);
									// At matching depth a click locks this boat as torpedo target;
									// otherwise a click orders the ship to dive to the boat's
									// depth.
									if (UI == 5)
									{
										if (GUI.Button(new Rect((targetGUIpos.x - (s * 0.5f)), (Screen.height - targetGUIpos.y - (s * 0.5f)), s, s), string.Empty))
										{
											NodeSystem.TorpedoTarget = gameObject;
										}
									}
									else
									{
										if (GUI.Button(new Rect((targetGUIpos.x - (s * 0.5f)), (Screen.height - targetGUIpos.y - (s * 0.5f)), s, s), string.Empty))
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
								GUI.DrawTexture(new Rect((targetGUIpos.x - (s * 0.5f)), (Screen.height - targetGUIpos.y - (s * 0.5f)), s, s), IsLocedGUI);
								// The lock is released once the boat is beyond targeting range.
								if (ShipDistance > NodeSystem.Targeting_Range)
								{
									if (NodeSystem.TorpedoTarget == gameObject)
									{
										NodeSystem.TorpedoTarget = null;
									}
								}
								// While locked, the tag is cleared and the collider disabled on
								// every GUI pass.
								gameObject.tag = string.Empty;
								collider.enabled = false;
							}
						}
					}
				}
			}
		}
	}
}
