/*
 * Works like the carrier convoy, without a carrier. Start spawns random escorts from
 * ConvoyElements into Convoy_Ships. Update checks every 248 frames whether any of them survives,
 * and OnDestroxy pays out once all are gone, then destroys this object. Only one payout in three
 * includes an upgrade point; the other two just report mission progress.
 */
using System;
[System.Serializable]
public class Convoy : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject DropItem;
	public UnityEngine.GameObject[] Convoy_Ships;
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
		
		if(missiontimer > 247) 
		{
			UnityEngine.Vector3 LastPos = transform.position;
			missiontimer = 0;
			missionDone = true;
			// missionDone stays true only if every slot is null. This object follows the last live
			// ship, so the crates drop near where the convoy ended.
			for(int i = 0; i < this.Convoy_Ships.Length; i++) 
			{
				if((UnityEngine.Object)(this.Convoy_Ships[i]) != (UnityEngine.Object)(null)) 
				{
					missionDone = false;
					LastPos = this.Convoy_Ships[i].transform.position;
				}
				
			}
			
			transform.position = LastPos;
			if(missionDone) 
			{
				OnDestroxy();
			}
			
		}
		
	}
	public virtual void OnDestroxy()
	{
		// The integer upper bound is excluded, giving 2 to 8 crates within -30..29 on x and z.
		int boxSys = UnityEngine.Random.Range(2, 9);
		for(int i = 0; i < boxSys; i++) 
		{
			UnityEngine.Vector3 SpawnPoint = (transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-30, 30), (-20), UnityEngine.Random.Range(-30, 30)));
			UnityEngine.GameObject boxspawn = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(DropItem, SpawnPoint, UnityEngine.Quaternion.identity));
			boxspawn.SetActive(true);
		}
		
		NodeSystem.MissionsDone++;
		// Range(1, 4) yields 1, 2 or 3, so the upgrade-point branch is taken one time in three.
		int cRan = UnityEngine.Random.Range(1, 4);
		if(cRan == 1) 
		{
			NodeSystem.AvaiableUpgradePoint++;
			NodeSystem.InfoBox = true;
			NodeSystem.InfoBox_Header = "Convoy destroy successfull";
			NodeSystem.InfoBox_Text = (((("You earned +1 Upgrade point! You are done whit " + NodeSystem.MissionsDone) + " / ") + NodeSystem.TotalMission) + " mission.");
		}
		else 
		{
			NodeSystem.InfoBox = true;
			NodeSystem.InfoBox_Header = "Convoy destroy successfull!";
			NodeSystem.InfoBox_Text = (((("You are accomplished " + NodeSystem.MissionsDone) + " / ") + NodeSystem.TotalMission) + " mission.");
		}
		
		MissionControll.MissionCompletted = true;
		Destroy(gameObject);
	}
	public virtual void ConvoyCloner()
	{
		// Distance from the world origin sets the convoy size: 700 units gives 2.33, which rounds
		// to 2, so enemyCount falls in 3..5.
		float distRat = (UnityEngine.Mathf.Round(UnityEngine.Vector3.Distance(transform.position, new UnityEngine.Vector3(0, 0, 0)) / 300));
		float enemyCount = UnityEngine.Random.Range(3, 3 + distRat);
		int cloneRange = 200;
		int randRot = UnityEngine.Random.Range(0, 360);
		Convoy_Ships = new UnityEngine.GameObject[UnityEngine.Mathf.CeilToInt(enemyCount)];
		for(int i = 0; i < enemyCount; i++) 
		{
			UnityEngine.Vector3 enemyPos = (transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(cloneRange, -cloneRange), 0, UnityEngine.Random.Range(cloneRange, -cloneRange)));
			float distance = UnityEngine.Vector3.Distance(enemyPos, new UnityEngine.Vector3(0, 0, 0));
			UnityEngine.GameObject enemyObj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(ConvoyElements[UnityEngine.Random.Range(0, ConvoyElements.Length)], enemyPos, UnityEngine.Quaternion.EulerAngles(0, randRot, 0)));
			float classRatio = (UnityEngine.Mathf.Round(distance / 300));
			// A fractional enemyCount is rounded up for the array, so every pass has a slot.
			if(i < Convoy_Ships.Length) 
			{
				Convoy_Ships[i] = enemyObj;
			}
			
			// Example: classRatio 2 gives 200..800 plus game_difficulty × 80. Ships spawned at
			// classRatio 0 get only the difficulty term.
			float enemyHealthSet = (UnityEngine.Random.Range(classRatio * 100, classRatio * 400));
			enemyObj.SetActive(true);
			((health)enemyObj.GetComponent(typeof(health))).Health = enemyHealthSet + NodeSystem.game_difficulty * 80;
			((VesselController)enemyObj.GetComponent(typeof(VesselController))).Convoy = true;
			((VesselController)enemyObj.GetComponent(typeof(VesselController))).EnemyCLASS = (int)classRatio;
		}
		
	}
}
