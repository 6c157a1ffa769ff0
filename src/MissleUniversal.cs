/*
 * Flies a homing missile at the main ship at 78 units per second. It deals one random damage hit
 * on coming within 10 units, unless the shield tech is active. It is removed when it drops below
 * -5, where it spawns the explosion effect.
 */
using UnityEngine;

[System.Serializable]
public class MissleUniversal : MonoBehaviour
{
	public GameObject TargetObject;
	public GameObject MainShip;
	public GameObject Explosion;
	public bool exploded;
	public bool friendly;
	public GameObject dropitem;

	// Use this for initialization
	public virtual void Start ()
	{
		TargetObject = MainShip;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		float distance;
		distance = Vector3.Distance(transform.position, TargetObject.transform.position);
		int dmg;
		// The int overload excludes the top, so difficulty 5 gives 800 to 1399.
		dmg = Random.Range(800, 800 + (NodeSystem.game_difficulty * 120));
		if (transform.position.y < - 5)
		{
			GameObject waterexplosion;
			if (Explosion != null)
			{
				waterexplosion = Instantiate(Explosion, transform.position, Quaternion.identity) as GameObject;
				waterexplosion.SetActive(true);
			}
			Destroy(gameObject);
		}
		if (friendly)
		{
			if (TargetObject == null)
			{
				Destroy(gameObject);
			}
		}
		if (distance < 10)
		{
			// The exploded flag makes damage apply once, even while the object lingers until
			// destruction at the end of the frame.
			if (exploded == false)
			{
				exploded = true;
				if (NodeSystem.Tech_ShieldActive == false)
				{
					ShipController.ShipHealth -= dmg;
					NodeSystem.ItemGetString = "伤害 -" + dmg + " 点";
				}
				if (Explosion != null)
				{
					GameObject explosion = Instantiate(Explosion, transform.position, Quaternion.identity) as GameObject;
					explosion.SetActive(true);
					Destroy(gameObject);
				}
			}
		}
		transform.Translate(Vector3.forward * Time.deltaTime * 78);
		Vector3 targetpos;
		targetpos = TargetObject.transform.position;
		Quaternion lookRotation = Quaternion.LookRotation(new Vector3(targetpos.x, targetpos.y, targetpos.z) - transform.position);
		// A turn rate of 4 lets it out-turn the jets' 0.5 and keep homing.
		transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 4);
	}
}
