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
	
	public MissleUniversal()
	{
	}
	
	

	// Use this for initialization
	public virtual void Start ()
	{
		// Always homes on MainShip, overwriting any target set before Start.
		TargetObject = MainShip;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		float distance;
		distance = Vector3.Distance(transform.position, TargetObject.transform.position);
		int dmg;
		// Damage from 800 up to 800 + 120 x difficulty, upper bound excluded.
		dmg = Random.Range(800, 800 + (NodeSystem.game_difficulty * 120));
		// Dropping below -5 counts as hitting water: explodes without damage.
		if (transform.position.y < - 5)
		{
			GameObject waterexplosion;
			if (Explosion != null)
			{
				waterexplosion = Instantiate(Explosion, transform.position, Quaternion.identity) as GameObject;
				waterexplosion.gameObject.SetActive(true);
			}
			Destroy(gameObject);
		}
		else
		{
		}
		if (friendly)
		{
			if (TargetObject == null)
			{
				Destroy(gameObject);
			}
			else
			{
			}
		}
		else
		{
		}
		// The hit radius is 10 units; the shield blocks damage but not the explosion.
		if (distance < 10)
		{
			if (exploded == false)
			{
				exploded = true;
				if (NodeSystem.Tech_ShieldActive == false)
				{
					ShipController.ShipHealth -= dmg;
					NodeSystem.ItemGetString = "伤害 -" + dmg + " 点";
				}
				// Without an Explosion prefab the missile is not destroyed and keeps flying after
				// the hit.
				if (Explosion != null)
				{
					GameObject myNeWEXplosion;
					myNeWEXplosion = Instantiate(Explosion, transform.position, Quaternion.identity) as GameObject;
					myNeWEXplosion.gameObject.SetActive(true);
					Destroy(gameObject);
				}
				else
				{
				}
			}
			else
			{
			}
		}
		else
		{
		}
		transform.Translate(Vector3.forward * Time.deltaTime * 78);
		Vector3 targetpos;
		targetpos = TargetObject.transform.position;
		Quaternion n;
		n = Quaternion.LookRotation(new Vector3(targetpos.x, targetpos.y, targetpos.z) - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, n, Time.deltaTime * 4);
	}
	
	
	
	public virtual void Main()
	{
	}
}
