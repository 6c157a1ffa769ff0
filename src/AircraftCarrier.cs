/*
 * Spawns an escorted carrier convoy around this object and pays out once it is gone. Start fills
 * Convoy_Ships through ConvoyCloner. Update scans that array at intervals and keeps this object on
 * the last surviving ship. When every entry has been destroyed, OnDestroxy drops crates from
 * DropItem, updates the NodeSystem counters and info box, sets MissionControll.MissionCompletted
 * and destroys this object.
 */
using System;
[System.Serializable]
public class AircraftCarrier : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject DropItem;
	public UnityEngine.GameObject[] Convoy_Ships;
	public UnityEngine.GameObject Carrier;
	public int missiontimer = 0;
	public bool missionDone = false;
	public UnityEngine.GameObject[] ConvoyElements;
	public virtual void Start()
	{
		ConvoyCloner();
	}
	public virtual void Update()
	{
		if(!(missionDone)) 
		{
			missiontimer++;
		}
		
		// The counter passes 247 on its 248th increment, so the scan runs once every 248 frames.
		if(missiontimer > 247) 
		{
			UnityEngine.Vector3 LastPos = transform.position;
			missiontimer = 0;
			missionDone = true;
			for(int i = 0; i < this.Convoy_Ships.Length; i++) 
			{
				// Casting to UnityEngine.Object makes the test use Unity's equality, under which a
				// destroyed ship equals null.
				if((UnityEngine.Object)(this.Convoy_Ships[i]) != (UnityEngine.Object)(null)) 
				{
					missionDone = false;
					LastPos = this.Convoy_Ships[i].transform.position;
				}
				
			}
			
			// The loop keeps the highest-indexed live ship, so the crates later drop where the
			// last ship of the convoy was.
			transform.position = LastPos;
			if(missionDone) 
			{
				OnDestroxy();
			}
			
		}
		
	}
	public virtual void OnDestroxy()
	{
		// The integer upper bound is excluded, so there are 8 to 11 crates. Each lands within
		// -60..59 on x and z and 20 units below this object.
		int boxSys = UnityEngine.Random.Range(8, 12);
		for(int i = 0; i < boxSys; i++) 
		{
			UnityEngine.Vector3 SpawnPoint = (transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-60, 60), (-20), UnityEngine.Random.Range(-60, 60)));
			UnityEngine.GameObject boxspawn = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(DropItem, SpawnPoint, UnityEngine.Quaternion.identity));
			boxspawn.SetActive(true);
		}
		
		NodeSystem.MissionsDone++;
		NodeSystem.AvaiableUpgradePoint++;
		NodeSystem.InfoBox = true;
		NodeSystem.InfoBox_Header = "Aircraft carrier convoy destroyed!";
		NodeSystem.InfoBox_Text = (((("You earned +1 Upgrade point! You are done whit " + NodeSystem.MissionsDone) + " / ") + NodeSystem.TotalMission) + " mission.");
		MissionControll.MissionCompletted = true;
		Destroy(gameObject);
	}
	public virtual void ConvoyCloner()
	{
		// Example: 1000 units from the origin gives 3.33, which rounds to 3, so enemyCount is a
		// float from 3 to 6.
		float distRat = (UnityEngine.Mathf.Round(UnityEngine.Vector3.Distance(transform.position, new UnityEngine.Vector3(0, 0, 0)) / 300));
		float enemyCount = UnityEngine.Random.Range(3, 3 + distRat);
		int cloneRange = 200;
		int randRot = UnityEngine.Random.Range(0, 360);
		Convoy_Ships = new UnityEngine.GameObject[UnityEngine.Mathf.CeilToInt(enemyCount)];
		for(int i = 0; i < enemyCount; i++) 
		{
			UnityEngine.GameObject enemyObj = null;
			float enemyHealthSet = default(float);
			UnityEngine.Vector3 enemyPos = (transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(cloneRange, -cloneRange), 0, UnityEngine.Random.Range(cloneRange, -cloneRange)));
			float distance = UnityEngine.Vector3.Distance(enemyPos, new UnityEngine.Vector3(0, 0, 0));
			float classRatio = (UnityEngine.Mathf.Round(distance / 300));
			if(i == 0) 
			{
				enemyObj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(Carrier, enemyPos, UnityEngine.Quaternion.EulerAngles(0, randRot, 0)));
				// enemyCount can be fractional; the array is rounded up so that every pass has a
				// slot. For example, 4.7 gives five slots and five passes.
				if(i < Convoy_Ships.Length) 
				{
					Convoy_Ships[i] = enemyObj;
				}
				
				// Carrier health: classRatio 3 gives 300..1200, and times 8 that is 2400..9600,
				// plus game_difficulty × 240. At classRatio 0 only the difficulty term remains.
				enemyHealthSet = (UnityEngine.Random.Range(classRatio * 100, classRatio * 400) * 8);
				enemyObj.SetActive(true);
				((health)enemyObj.GetComponent(typeof(health))).Health = enemyHealthSet + NodeSystem.game_difficulty * 80 * 3;
				((VesselController)enemyObj.GetComponent(typeof(VesselController))).Convoy = true;
				((VesselController)enemyObj.GetComponent(typeof(VesselController))).EnemyCLASS = (int)classRatio;
			}
			else 
			{
				// Escorts are drawn at random from ConvoyElements and share the carrier's
				// rotation. Each escort's class comes from its own spawn point, not from this
				// object's position.
				enemyObj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(ConvoyElements[UnityEngine.Random.Range(0, ConvoyElements.Length)], enemyPos, UnityEngine.Quaternion.EulerAngles(0, randRot, 0)));
				if(i < Convoy_Ships.Length) 
				{
					Convoy_Ships[i] = enemyObj;
				}
				
				enemyHealthSet = (UnityEngine.Random.Range(classRatio * 100, classRatio * 400));
				enemyObj.SetActive(true);
				((health)enemyObj.GetComponent(typeof(health))).Health = enemyHealthSet + NodeSystem.game_difficulty * 80;
				((VesselController)enemyObj.GetComponent(typeof(VesselController))).Convoy = true;
				((VesselController)enemyObj.GetComponent(typeof(VesselController))).EnemyCLASS = (int)classRatio;
			}
			
		}
		
	}
}
