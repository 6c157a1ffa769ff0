/*
 * Arms a launcher the first time MainShip comes within 1000 units, then fires torpedoes on a frame
 * count while the ship is within 320. Update skips all of this once the launcher sits at or below
 * y -5. SetTorpedoLauncher derives reload time, repair cost and health from
 * NodeSystem.game_difficulty.
 */
using System;
[System.Serializable]
public class TorpedoLauncher : UnityEngine.MonoBehaviour
{
	private bool setLauncher = false;
	public UnityEngine.GameObject MainShip;
	public UnityEngine.GameObject Torpedo;
	public float GrobeDistance;
	public int TorpedoTimer;
	public int TorpedoReloadTime;
	public float ShipDistance;
	public UnityEngine.GameObject VisualObject;
	public virtual void Start()
	{
		setLauncher = false;
	}
	public virtual void SetTorpedoLauncher()
	{
		// Example: difficulty 2 gives 1400 frames between shots, health 600..1599 and a fix cost
		// of 400..999.
		TorpedoReloadTime = 1600 - NodeSystem.game_difficulty * 100;
		((health)gameObject.GetComponent(typeof(health))).fixHeatlh = true;
		int fixCost = UnityEngine.Random.Range(400, 500 + NodeSystem.game_difficulty * 250);
		((health)gameObject.GetComponent(typeof(health))).fixHeatlhAmunt = fixCost;
		((health)gameObject.GetComponent(typeof(health))).Health = UnityEngine.Random.Range(600, 900 + NodeSystem.game_difficulty * 350);
		setLauncher = true;
	}
	public virtual void Update()
	{
		if(!(transform.position.y <= -5)) 
		{
			TorpedoWeaponSystem();
		}
		
	}
	public virtual void TorpedoWeaponSystem()
	{
		ShipDistance = UnityEngine.Vector3.Distance(transform.position, MainShip.transform.position);
		// Because 320 lies inside 1000, SetTorpedoLauncher has run before the firing check below
		// first reads TorpedoReloadTime.
		if(!(ShipDistance >= 1000)) 
		{
			(VisualObject.renderer).enabled = true;
			if(setLauncher == false) 
			{
				SetTorpedoLauncher();
			}
			
		}
		else 
		{
			(VisualObject.renderer).enabled = false;
		}
		
		if(!(ShipDistance >= 320)) 
		{
			TorpedoTimer++;
			// The timer keeps its count while MainShip is out of range. It resets even when silent
			// mode holds the shot back between 180 and 320 units.
			if(TorpedoTimer > TorpedoReloadTime) 
			{
				TorpedoTimer = 0;
				if(this.Torpedo != null) 
				{
					if(NodeSystem.SilentMode == false) 
					{
						UnityEngine.GameObject spawnTorpedo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.Torpedo, transform.position + new UnityEngine.Vector3(0, -10, 0), transform.rotation);
						spawnTorpedo.SetActive(true);
						((EnemyTorpedo)spawnTorpedo.GetComponent(typeof(EnemyTorpedo))).RootShip = gameObject;
					}
					else if(!(ShipDistance >= 180)) 
					{
						UnityEngine.GameObject spawnTorpedo2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.Torpedo, transform.position + new UnityEngine.Vector3(0, -10, 0), transform.rotation);
						spawnTorpedo2.SetActive(true);
						((EnemyTorpedo)spawnTorpedo2.GetComponent(typeof(EnemyTorpedo))).RootShip = gameObject;
					}
					
				}
				
			}
			
		}
		
	}
}
