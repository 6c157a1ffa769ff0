/*
 * Rewards the player for reaching a point guarded by submarines. Start spawns stationary Uboat
 * copies around the point. When an object tagged "MainShip" collides with it, OnDestroxy drops
 * crates, updates NodeSystem progress, sometimes grants an upgrade point, flags MissionControll
 * and removes the point. Update does nothing.
 */
using System;
[System.Serializable]
public class SimpleReachPoint : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject DropItem;
	public UnityEngine.GameObject Uboat;
	public virtual void Start()
	{
		EnemyCloner();
	}
	public virtual void Update()
	{
		
	}
	public virtual void OnCollisionEnter(UnityEngine.Collision @object)
	{
		if(@object.gameObject.tag == "MainShip") 
		{
			OnDestroxy();
		}
		
	}
	public virtual void OnDestroxy()
	{
		// There are 2 to 8 crates, spread within -30..29 on x and z and 10 to 40 units below this
		// object.
		int boxSys = UnityEngine.Random.Range(2, 9);
		for(int i = 0; i < boxSys; i++) 
		{
			UnityEngine.Vector3 SpawnPoint = (transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-30, 30), UnityEngine.Random.Range(-40, -10), UnityEngine.Random.Range(-30, 30)));
			UnityEngine.GameObject boxspawn = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(DropItem, SpawnPoint, UnityEngine.Quaternion.identity));
			boxspawn.SetActive(true);
		}
		
		NodeSystem.MissionsDone++;
		// Yields 1, 2 or 3, so an upgrade point is granted one time in three.
		int cRan = UnityEngine.Random.Range(1, 4);
		if(cRan == 1) 
		{
			NodeSystem.AvaiableUpgradePoint++;
			NodeSystem.InfoBox = true;
			NodeSystem.InfoBox_Header = "Mission accomplished!";
			NodeSystem.InfoBox_Text = (((("You got +1 Upgrade point! You are done whit " + NodeSystem.MissionsDone) + " / ") + NodeSystem.TotalMission) + " mission.");
		}
		else 
		{
			NodeSystem.InfoBox = true;
			NodeSystem.InfoBox_Header = "Well done Capitan!";
			NodeSystem.InfoBox_Text = (((("You are done whit " + NodeSystem.MissionsDone) + " / ") + NodeSystem.TotalMission) + " mission.");
		}
		
		MissionControll.MissionCompletted = true;
		// Destroy takes effect only after the current frame's update, so the tag is cleared at
		// once while the object still exists until then.
		gameObject.tag = "Untagged";
		Destroy(gameObject);
	}
	public virtual void EnemyCloner()
	{
		// Three to eight submarines, each within 150 units on x and z and at a depth of -30 to -5.
		int enemyCount = UnityEngine.Random.Range(3, 9);
		int cloneRange = 150;
		for(int i = 0; i < enemyCount; i++) 
		{
			UnityEngine.Vector3 enemyPos = new UnityEngine.Vector3((transform.position.x + UnityEngine.Random.Range(cloneRange, -cloneRange)), UnityEngine.Random.Range(-30, -4), (transform.position.z + UnityEngine.Random.Range(cloneRange, -cloneRange)));
			float distance = UnityEngine.Vector3.Distance(enemyPos, new UnityEngine.Vector3(0, 0, 0));
			UnityEngine.GameObject enemyObj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(Uboat, enemyPos, UnityEngine.Quaternion.identity));
			// Class grows with distance from the world origin: 950 units gives 3.17, which rounds
			// to 3, so health is 300..1200 plus game_difficulty × 180.
			float classRatio = (UnityEngine.Mathf.Round(distance / 300));
			enemyObj.SetActive(true);
			float enemyHealthSet = UnityEngine.Random.Range(classRatio * 100, classRatio * 400);
			enemyObj.name = ("EnemyUboat_" + classRatio);
			((health)enemyObj.GetComponent(typeof(health))).Health = enemyHealthSet + NodeSystem.game_difficulty * 180;
			((Enemy_Uboat)enemyObj.GetComponent(typeof(Enemy_Uboat))).EnemyCLASS = (int)classRatio;
			((Enemy_Uboat)enemyObj.GetComponent(typeof(Enemy_Uboat))).Stationary = true;
		}
		
	}
}
