/*
 * Moves a collector boat along the sea surface to NodeSystem.ItemToCollect and back to the main
 * ship while NodeSystem.ColleactorBoatEnabled is set. Each frame it picks the target and clears
 * the flag when the boat is back within 8 units with nothing to collect, or more than 600 units
 * away. It then either steers toward the target or hides, falls silent and parks 13 units behind
 * the ship on -z.
 */
using UnityEngine;

[System.Serializable]
public class ItemCollectBoat : MonoBehaviour
{
	public GameObject MainShip;
	public GameObject Target;
	public float distance;
	public GameObject BoatVisual;
	public int speed;
	
	

	// Use this for initialization
	public virtual void Start ()
	{
		if (Target == null)
		{
			NodeSystem.ColleactorBoatEnabled = false;
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		float waitSpeed = 0.4f;
		if (Target != null)
		{
			// Measured before Target is reassigned below, so it uses the previous frame's target.
			distance = Vector3.Distance(base.transform.position, Target.transform.position);
		}
		float distanceShip;
		distanceShip = Vector3.Distance(base.transform.position, MainShip.transform.position);
		if (NodeSystem.ColleactorBoatEnabled)
		{
			if (NodeSystem.ItemToCollect != null)
			{
				Target = NodeSystem.ItemToCollect;
			}
			else
			{
				if (NodeSystem.ColleactorBoatEnabled)
				{
					if (NodeSystem.ItemToCollect == null)
					{
						Target = MainShip;
					}
				}
			}
		}
		if (NodeSystem.ItemToCollect == null)
		{
			if (distanceShip < 8)
			{
				NodeSystem.ColleactorBoatEnabled = false;
				Target = null;
			}
		}
		if (distanceShip > 600)
		{
			NodeSystem.ColleactorBoatEnabled = false;
		}
		if (NodeSystem.ColleactorBoatEnabled)
		{
			BoatVisual.SetActive(true);
			if (audio.isPlaying == false)
			{
				audio.Play();
			}
			if (NodeSystem.ItemToCollect != null)
			{
				// The collider is on only within 3 units of the item.
				if (distance < 3)
				{
					collider.enabled = true;
				}
				else
				{
					collider.enabled = false;
				}
			}
			else
			{
				collider.enabled = false;
			}
			if (Target != null)
			{
				Vector3 seaLevelTarget = new Vector3(Target.transform.position.x, 0, Target.transform.position.z);
				Quaternion lookRotation = Quaternion.LookRotation(seaLevelTarget - base.transform.position);
				base.transform.rotation = Quaternion.Slerp(base.transform.rotation, lookRotation, Time.deltaTime * 2);
			}
			if (Target == MainShip)
			{
				if (MainShip.transform.position.y < - 7)
				{
					// (int)0.4f is 0, so the boat halts and waits while the ship is deeper than 7.
					speed = (int)waitSpeed;
				}
				else
				{
					speed = 8;
				}
			}
			else
			{
				speed = 8;
			}
			base.transform.Translate(Vector3.forward * Time.deltaTime * speed);
			Vector3 position = base.transform.position;
			// Pins the boat to sea level after moving.
			position.y = 0;
			base.transform.position = position;
		}
		else
		{
			BoatVisual.SetActive(false);
			if (audio.isPlaying)
			{
				audio.Stop();
			}
			transform.position = MainShip.transform.position + new Vector3(0, 0, -13);
			collider.enabled = false;
			NodeSystem.ColleactorBoatEnabled = false;
		}
	}
}
