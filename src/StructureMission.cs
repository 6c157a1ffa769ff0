/*
 * Builds a sea-platform mission and watches for it to be cleared. Start calls
 * GenerateMissionObjects, which always spawns torpedo launchers and cargo, and spawns submarines
 * and warships only when GenerateUboats or GenerateShips is set. It then moves the platform to
 * height 0. Every 349 frames, Update shows or hides VisualObject by distance to MainShip and
 * checks the Launchers array. Only launchers decide completion, so other spawned enemies may still
 * be alive when OnDestroxy pays out.
 */
using System;
[System.Serializable]
public class StructureMission : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject TorpedoLaunchers;
	public UnityEngine.GameObject UboatEnemy;
	public UnityEngine.GameObject Cargo;
	public UnityEngine.GameObject DropItem;
	/// <summary>
	/// Holds every launcher spawned by LauncherCloner. A destroyed launcher reads as null here, and
	/// Update uses that as the win test.
	/// </summary>
	public UnityEngine.GameObject[] Launchers;
	/// <summary>
	/// Set by CargoCloner to this object's x and z, with z stored in the y component.
	/// </summary>
	public UnityEngine.Vector2 center2;
	public UnityEngine.GameObject Renderers;
	public UnityEngine.GameObject MainShip;
	public UnityEngine.GameObject[] WarshipCollection;
	public bool GenerateShips = false;
	public bool GenerateUboats = false;
	public bool GenerateLaunchers = false;
	public int missiontimer = 0;
	public bool missionDone = false;
	public UnityEngine.GameObject VisualObject;
	public virtual void Start()
	{
		GenerateMissionObjects();
		int newYpos = 0;
		UnityEngine.Vector3 PlatformPosY = transform.position;
		// Every cloner takes only x and z from this object, so moving it to height 0 after
		// spawning leaves their positions unchanged.
		PlatformPosY.y = newYpos;
		transform.position = PlatformPosY;
	}
	public virtual void GenerateMissionObjects()
	{
		LauncherCloner();
		if(GenerateUboats == true) 
		{
			EnemyCloner();
		}
		
		if(GenerateShips == true) 
		{
			EnemyVesselCloner();
		}
		
		CargoCloner();
	}
	public virtual void LauncherCloner()
	{
		int blockRamge = 150;
		// Four to nine launchers, since the integer upper bound is excluded, each within 150 units
		// on x and z.
		int enemyCount = UnityEngine.Random.Range(4, 10);
		Launchers = new UnityEngine.GameObject[enemyCount];
		for(int i = 0; i < enemyCount; i++) 
		{
			UnityEngine.Vector3 enemyPos = new UnityEngine.Vector3((transform.position.x + UnityEngine.Random.Range(blockRamge, -blockRamge)), 0, (transform.position.z + UnityEngine.Random.Range(blockRamge, -blockRamge)));
			// Rerolls the position until it lies at least 30 units from the platform centre on the
			// horizontal plane.
			while(UnityEngine.Mathf.Abs(UnityEngine.Vector3.Distance(enemyPos, new UnityEngine.Vector3(transform.position.x, 0, transform.position.z))) < 30) 
			{
				enemyPos = new UnityEngine.Vector3((transform.position.x + UnityEngine.Random.Range(blockRamge, -blockRamge)), 0, (transform.position.z + UnityEngine.Random.Range(blockRamge, -blockRamge)));
			}
			
			UnityEngine.GameObject enemyObj = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(TorpedoLaunchers, enemyPos, UnityEngine.Quaternion.identity));
			if(i < Launchers.Length) 
			{
				Launchers[i] = enemyObj;
			}
			
			enemyObj.SetActive(true);
		}
		
	}
	public virtual void CargoCloner()
	{
		center2.x = transform.position.x;
		center2.y = transform.position.z;
		int blockRamge = 200;
		// One to three cargo holds within 200 units, at a depth of -25 to -11.
		int enemyCount = UnityEngine.Random.Range(1, 4);
		for(int i = 0; i < enemyCount; i++) 
		{
			UnityEngine.Vector3 enemyPos2 = new UnityEngine.Vector3((center2.x + UnityEngine.Random.Range(blockRamge, -blockRamge)), UnityEngine.Random.Range(-25, -10), (center2.y + UnityEngine.Random.Range(blockRamge, -blockRamge)));
			UnityEngine.GameObject enemyObj2 = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(Cargo, enemyPos2, UnityEngine.Quaternion.identity));
			enemyObj2.SetActive(true);
			enemyObj2.name = "CargoHold_";
		}
		
	}
	public virtual void EnemyCloner()
	{
		UnityEngine.Vector2 center = default(UnityEngine.Vector2);
		center.x = transform.position.x;
		center.y = transform.position.z;
		int blockRamge = 200;
		// One to five submarines of class 4..7. Health is class × 100 up to class × 400 − 1, plus
		// game_difficulty × 150; class 5 gives 500..1999 before the bonus.
		int enemyCount = UnityEngine.Random.Range(1, 6);
		for(int i = 0; i < enemyCount; i++) 
		{
			UnityEngine.Vector3 enemyPos2 = new UnityEngine.Vector3((center.x + UnityEngine.Random.Range(blockRamge, -blockRamge)), UnityEngine.Random.Range(-20, -5), (center.y + UnityEngine.Random.Range(blockRamge, -blockRamge)));
			UnityEngine.GameObject enemyObj2 = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(UboatEnemy, enemyPos2, UnityEngine.Quaternion.identity));
			int newClassRat = UnityEngine.Random.Range(4, 8);
			int newHelth = UnityEngine.Random.Range(newClassRat * 100, newClassRat * 400);
			enemyObj2.name = ("EnemyUboat_" + newClassRat);
			((health)enemyObj2.GetComponent(typeof(health))).Health = newHelth + NodeSystem.game_difficulty * 150;
			((Enemy_Uboat)enemyObj2.GetComponent(typeof(Enemy_Uboat))).EnemyCLASS = (int)newClassRat;
			((Enemy_Uboat)enemyObj2.GetComponent(typeof(Enemy_Uboat))).Stationary = true;
		}
		
	}
	public virtual void EnemyVesselCloner()
	{
		UnityEngine.Vector2 center = default(UnityEngine.Vector2);
		center.x = transform.position.x;
		center.y = transform.position.z;
		int blockRamge = 300;
		// Three to seven warships drawn at random from WarshipCollection, within 300 units and of
		// class 1..5. They get names in the submarine pattern, but no class is set on any
		// component.
		int enemyCount = UnityEngine.Random.Range(3, 8);
		for(int i = 0; i < enemyCount; i++) 
		{
			UnityEngine.Vector3 enemyPos2 = new UnityEngine.Vector3((center.x + UnityEngine.Random.Range(blockRamge, -blockRamge)), 0, (center.y + UnityEngine.Random.Range(blockRamge, -blockRamge)));
			UnityEngine.GameObject enemyObj2 = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(WarshipCollection[UnityEngine.Random.Range(0, WarshipCollection.Length)], enemyPos2, UnityEngine.Quaternion.identity));
			int newClassRat = UnityEngine.Random.Range(1, 6);
			int newHelth = UnityEngine.Random.Range(newClassRat * 100, newClassRat * 400);
			enemyObj2.name = ("EnemyUboat_" + newClassRat);
			((health)enemyObj2.GetComponent(typeof(health))).Health = newHelth + NodeSystem.game_difficulty * 150;
		}
		
	}
	public virtual void Update()
	{
		if(!(missionDone)) 
		{
			missiontimer++;
		}
		
		// Fires on the 349th frame of each cycle. The counter stops once missionDone is set.
		if(missiontimer > 348) 
		{
			float dist_to_player = UnityEngine.Vector3.Distance(MainShip.transform.position, transform.position);
			// Within 1000 units of MainShip the visual object is shown; farther away it is hidden.
			if(!(dist_to_player >= 1000)) 
			{
				if(!(VisualObject.active)) 
				{
					VisualObject.SetActive(true);
				}
				
			}
			else if(VisualObject.active) 
			{
				VisualObject.SetActive(false);
			}
			
			missiontimer = 0;
			missionDone = true;
			for(int i = 0; i < this.Launchers.Length; i++) 
			{
				// Casting to UnityEngine.Object uses Unity's equality, under which a destroyed
				// launcher equals null.
				if((UnityEngine.Object)(this.Launchers[i]) != (UnityEngine.Object)(null)) 
				{
					missionDone = false;
				}
				
			}
			
			if(missionDone) 
			{
				OnDestroxy();
			}
			
		}
		
	}
	public virtual void OnDestroxy()
	{
		int boxSys = UnityEngine.Random.Range(2, 9);
		for(int i = 0; i < boxSys; i++) 
		{
			UnityEngine.Vector3 SpawnPoint = (transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-30, 30), (-20), UnityEngine.Random.Range(-30, 30)));
			UnityEngine.GameObject boxspawn = (UnityEngine.GameObject)(UnityEngine.Object.Instantiate(DropItem, SpawnPoint, UnityEngine.Quaternion.identity));
			boxspawn.SetActive(true);
		}
		
		NodeSystem.MissionsDone++;
		// Yields 1, 2 or 3, so an upgrade point is granted one time in three. Both branches show
		// the same header.
		int cRan = UnityEngine.Random.Range(1, 4);
		if(cRan == 1) 
		{
			NodeSystem.AvaiableUpgradePoint++;
			NodeSystem.InfoBox = true;
			NodeSystem.InfoBox_Header = "Sea platform is clear! Well done sir!";
			NodeSystem.InfoBox_Text = (((("You earned +1 Upgrade point! You are done whit " + NodeSystem.MissionsDone) + " / ") + NodeSystem.TotalMission) + " mission.");
		}
		else 
		{
			NodeSystem.InfoBox = true;
			NodeSystem.InfoBox_Header = "Sea platform is clear! Well done sir!";
			NodeSystem.InfoBox_Text = (((("You are accomplished " + NodeSystem.MissionsDone) + " / ") + NodeSystem.TotalMission) + " mission.");
		}
		
		MissionControll.MissionCompletted = true;
		gameObject.tag = "trade";
		// Removes only this component, not the GameObject, so the platform and its visual object
		// stay in the scene under the "trade" tag.
		Destroy(this);
	}
}
