/*
 * Flies an enemy jet between random waypoints at altitude 20 to 35, firing a missile at the ship
 * when close and conditions allow. Update turns the jet on within 2000 units of ShipBody and off
 * beyond that, checking every 23rd frame. It runs the banking visual while active and always runs
 * MovementInRange. OnGUI lets the player spend 2 tech points to mark the jet as missile target. A
 * hit by an "airbullet" drops an item, spawns an explosion and destroys the jet.
 */
using UnityEngine;

[System.Serializable]
public class JetPlane : MonoBehaviour
{
	public Texture[] GUITEXT;
	public GameObject JET;
	public GameObject JETWinkle;
	public GameObject ShipBody;
	public GameObject DropItemOBJ;
	public Vector3 NewPosition;
	public int gameDifficulty;
	public GameObject missle_Start;
	public GameObject missle_Root;
	public bool Active;
	public int range;
	public AudioClip hitAudio;
	public GUISkin GUIcustomSkin;
	public int timer;
	public int TimerRot;
	public float targetAngle;
	public bool bdr;
	public bool newposisdone;
	public float distance;
	public int stophalter;
	public bool stop;
	public int speed;
	public float shipdistance;
	public int errortimer;
	public int md;
	public bool AttackMode;
	public GameObject Explosion;
	public bool dropped;
	
	

	// Use this for initialization
	public virtual void Start ()
	{
		range = 5000;
		// Recomputed each frame in MovementInRange, which raises it to 15 while the carrier is
		// under attack.
		gameDifficulty = NodeSystem.game_difficulty;
		NewPosition = new Vector3((float)Random.Range(- 2500, 2500), (float)30, (float)Random.Range(- 2500, 2500));
		Vector3 position = transform.position;
		position.x = NewPosition.x;
		position.z = NewPosition.z;
		// Spawns at height 35 over a random point within ±2500.
		position.y = 35;
		transform.position = position;
		speed = 200;
	}
	
	
	
	public virtual void OnGUI()
	{
		GUI.skin = GUIcustomSkin;
		if (Active)
		{
			if (shipdistance < 320)
			{
				if (NodeSystem.Underwater == false)
				{
					float iconSize = Screen.width * 0.06f;
					Vector3 targetGUIpos;
					targetGUIpos = Camera.main.WorldToScreenPoint(transform.position);
					if (targetGUIpos.z > 0)
					{
						// The targeting icon and button appear only when 2 tech points can be
						// spent.
						if (NodeSystem.TechPoint >= 2)
						{
							if (NodeSystem.Tech_MissleTarget == gameObject)
							{
								GUI.DrawTexture(new Rect(targetGUIpos.x - iconSize / 2, Screen.height - targetGUIpos.y - iconSize / 2, iconSize, iconSize), GUITEXT[1]);
							}
							else
							{
								GUI.DrawTexture(new Rect(targetGUIpos.x - iconSize / 2, Screen.height - targetGUIpos.y - iconSize / 2, iconSize, iconSize), GUITEXT[0]);
							}
							if (NodeSystem.Tech_MissleTarget != gameObject)
							{
								if (GUI.Button(new Rect(targetGUIpos.x - iconSize / 2, Screen.height - targetGUIpos.y - iconSize / 2, iconSize, iconSize), string.Empty))
								{
									ShipController.RocketFireFromJet = true;
									NodeSystem.Tech_MissleTarget = gameObject;
									NodeSystem.TechPoint -= 2;
									NodeSystem.ItemGetString = "发射导弹 -2 科技点";
								}
							}
						}
					}
				}
			}
		}
	}
	
	
	// Update is called once per frame
	public virtual void Update ()
	{
		timer++;
		if (Camera.main.transform.position.y < 0)
		{
			// Mutes the engine while the camera is underwater.
			audio.volume = 0;
		}
		else
		{
			audio.volume = 0.7f;
		}
		if (timer > 22)
		{
			timer = 0;
			
			if (Vector3.Distance(transform.position, ShipBody.transform.position) > 2000)
			{
				JET.SetActive(false);
				Active = false;
				Vector3 localEulerAngles = JET.transform.localEulerAngles;
				localEulerAngles.z = 0;
				JET.transform.localEulerAngles = localEulerAngles;
			}
			else
			{
				JET.SetActive(true);
				Active = true;
			}
		}
		if (Active)
		{
			JETVisual();
		}
		MovementInRange();
	}
	
	
	
	public virtual void JETVisual()
	{
		TimerRot++;
		if (TimerRot > 250)
		{
			// Every 251 frames a new bank angle from 10 to 169 is picked, and the fly-by sound
			// flag is re-armed.
			targetAngle = Random.Range(10, 170);
			TimerRot = 0;
			bdr = false;
		}
		Vector3 eulerAngles = JETWinkle.transform.eulerAngles;
		// Eases the roll of the visual toward the target angle.
		eulerAngles.z = Mathf.Lerp(JETWinkle.transform.eulerAngles.z, targetAngle, Time.deltaTime * 2);
		JETWinkle.transform.eulerAngles = eulerAngles;
	}
	
	
	
	public virtual void MovementInRange()
	{
		if (NodeSystem.CarrierUnderAtack)
		{
			gameDifficulty = 15;
		}
		else
		{
			gameDifficulty = NodeSystem.game_difficulty;
		}
		// Both distances ignore height and use only x and z.
		distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(NewPosition.x, NewPosition.z));
		shipdistance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(ShipBody.transform.position.x, ShipBody.transform.position.z));
		if (shipdistance < 50)
		{
			// The bdr flag plays the fly-by sound once per pass within 50 units, and only above
			// water.
			if (bdr == false)
			{
				bdr = true;
				if (Camera.mainCamera.transform.position.y > 0)
				{
					audio.PlayOneShot(hitAudio, 0.7f);
				}
			}
		}
		if (shipdistance > 50)
		{
			bdr = false;
		}
		if (AttackMode)
		{
			// Attack radius is 70 + difficulty times 12, e.g. 250 at difficulty 15.
			if (shipdistance < 70 + (gameDifficulty * 12))
			{
				if (NodeSystem.CarrierUnderAtack)
				{
					// With the carrier under attack, the jet fires from zone 1 onward if the ship
					// is above -10; otherwise it needs zone 4 and the ship above -4.
					if (NodeSystem.ActualZone > 0)
					{
						if (ShipBody.transform.position.y > - 10)
						{
							GameObject missile = Instantiate(missle_Root, missle_Start.transform.position, missle_Start.transform.rotation) as GameObject;
							missile.SetActive(true);
							// After firing, the jet leaves for a random waypoint and stays out of
							// attack mode until it is over 500 units away.
							AttackMode = false;
							NewPosition = new Vector3((float)Random.Range(- range, range), (float)Random.Range(20, 35), (float)Random.Range(- range, range));
							errortimer = 0;
						}
					}
				}
				else
				{
					if (NodeSystem.ActualZone > 3)
					{
						if (ShipBody.transform.position.y > - 4)
						{
							GameObject missile = Instantiate(missle_Root, missle_Start.transform.position, missle_Start.transform.rotation) as GameObject;
							missile.SetActive(true);
							AttackMode = false;
							NewPosition = new Vector3((float)Random.Range(- range, range), (float)Random.Range(20, 35), (float)Random.Range(- range, range));
							errortimer = 0;
						}
					}
				}
				errortimer++;
				// Gives up after 300 frames inside the radius without firing.
				if (errortimer > 300)
				{
					NewPosition = new Vector3((float)Random.Range(- range, range), (float)Random.Range(20, 35), (float)Random.Range(- range, range));
					AttackMode = false;
				}
			}
		}
		if (shipdistance > 500)
		{
			if (AttackMode == false)
			{
				AttackMode = true;
				errortimer = 0;
			}
		}
		if (distance < 70)
		{
			if (newposisdone == false)
			{
				if (NodeSystem.CarrierUnderAtack)
				{
					// During a carrier attack new waypoints stay within ±600 of the ship, which
					// keeps the jet circling nearby.
					NewPosition = new Vector3(ShipBody.transform.position.x + (Random.Range(- 600, 600)), Random.Range(20, 35), ShipBody.transform.position.z + (Random.Range(- 600, 600)));
				}
				else
				{
					NewPosition = new Vector3((float)Random.Range(- range, range), (float)Random.Range(20, 35), (float)Random.Range(- range, range));
				}
				// The latch stops a new waypoint being picked every frame until the jet leaves the
				// 70-unit radius.
				newposisdone = true;
			}
		}
		else
		{
			if (newposisdone)
			{
				newposisdone = false;
			}
		}
		Vector3 position = transform.position;
		position.y = Mathf.Lerp(transform.position.y, NewPosition.y, Time.deltaTime * 0.1f);
		transform.position = position;
		// Forward speed is a fixed 75 units per second; only altitude and heading ease toward the
		// waypoint.
		transform.Translate(Vector3.forward * Time.deltaTime * 75);
		Quaternion lookRotation = Quaternion.LookRotation(new Vector3(NewPosition.x, NewPosition.y, NewPosition.z) - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 0.5f);
	}
	
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "airbullet")
		{
			// Type 1 to 4 and amount 1 to 99, as the int overload excludes the upper bound.
			DropItem(Random.Range(1, 5), Random.Range(1, 100));
			Instantiate(Explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
			NodeSystem.TotalEnemyKill++;
		}
		else
		{
			// Any other collision shifts the jet up to 25 units on x and z.
			transform.position = transform.position + new Vector3((float)Random.Range(- 25, 25), (float)0, (float)Random.Range(- 25, 25));
		}
	}
	
	
	
	public virtual void DropItem(int type, int amount)
	{
		// The flag allows at most one drop per jet.
		if (dropped == false)
		{
			GameObject item = Instantiate(DropItemOBJ, transform.position, transform.rotation) as GameObject;
			(item.GetComponent(typeof(DropedItem)) as DropedItem).type = type;
			(item.GetComponent(typeof(DropedItem)) as DropedItem).amount = amount;
			item.SetActive(true);
			dropped = true;
		}
	}
}
