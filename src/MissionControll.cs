/*
 * Places a random set of mission objects when the level starts and publishes them through static
 * fields that other scripts such as the map read and write. Update acts on the static
 * MissionCompletted flag raised elsewhere: it plays a sound, updates PlayerPrefs counters, and
 * pays out upgrade points once no tagged missions are left. Update also shows a one-time welcome
 * box and refreshes the distances to the selected resupply and mission on a frame cycle. OnGUI
 * projects the base, the selected resupply and the selected mission onto the screen as clickable
 * markers.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MissionControll : MonoBehaviour {
	
	public int MissionCount;
	public int Type;
	public GameObject[] Mission_Types;
	
	public static bool MissionCompletted = false;
	/// <summary>
	/// Shared selection, written by the map's mission buttons and read here for the marker and the
	/// distance.
	/// </summary>
	public static GameObject SelectedMission;
	public static GameObject SelectedResupply;
	/// <summary>
	/// Rebuilt from every object tagged "mission", so it includes any tagged object, not only ones
	/// spawned here.
	/// </summary>
	public static GameObject[] GeneratedMissions;
	
	public bool teaser;
	
	public GameObject levelGenerator;
		
	public GameObject MainShip;
	
	/// <summary>
	/// Frame counter for the welcome delay and the distance refresh. It wraps after 358, so each
	/// cycle lasts 359 frames.
	/// </summary>
	public int updatetimre;
	
	private bool wellcome;
	
	/// Use This To Do Not Generate Missions Near to Level Components
	public virtual bool CheckLevelComponentDistance (int distance, Vector3 newpos) {
		
		bool isClear = true;
		LevelGenerator generator = (LevelGenerator)levelGenerator.GetComponent(typeof(LevelGenerator));
		int Size = generator.Object_Positions.Length-1;
		int Size2 = LevelGenerator.Structure_Positions.Length-1;
				
		for (int i = 0; i < Size; ++i) 
		{	
			if(Vector3.Distance(generator.Object_Positions[i], newpos) < distance)
			{
				isClear = false;
				break;
			}
		}
		
		for (int j = 0; j < Size2; ++j) 
		{	
			if(Vector3.Distance(LevelGenerator.Structure_Positions[j], newpos) < distance)
			{
				isClear = false;
				break;
			}
		}
		
		return isClear;
	}
	
	public virtual void GenerateMission () {
		
		int MapSize = 3000;
		// The integer overload excludes its upper bound, so between 5 and 11 missions are spawned.
		int MissionNumber = Random.Range(5, 12);
		
		for(int i = 0; i < MissionNumber; ++i) 
		{
			Vector3 Position = transform.position+new Vector3(Random.Range(MapSize, -MapSize), 0, Random.Range(MapSize, -MapSize));
			
			// Rolls new positions until one is at least 400 units from the world origin and has
			// 120 units of clearance from level components.
			while(Mathf.Abs(Vector3.Distance(Position, new Vector3(0, 0, 0))) < 400 || !CheckLevelComponentDistance(120, Position))
				Position = transform.position+new Vector3(Random.Range(MapSize, -MapSize), 0, Random.Range(MapSize, -MapSize));
			
			GameObject MissionObject = (GameObject)Instantiate(Mission_Types[Random.Range(0, Mission_Types.Length)], Position, Quaternion.identity);
			MissionObject.SetActive(true);
			MissionObject.transform.position = Position;
		}
		
		GeneratedMissions = GameObject.FindGameObjectsWithTag("mission");
	}
	
	public virtual void AddNewMission () {
			
		int MapSize = 3000;
		Vector3 Position = transform.position+new Vector3(Random.Range(MapSize, -MapSize), 0, Random.Range(MapSize, -MapSize));
		
		// Same placement rule as GenerateMission, but the required clearance is 80 units instead
		// of 120.
		while(Mathf.Abs(Vector3.Distance(Position, new Vector3(0, 0, 0))) < 400 || !CheckLevelComponentDistance(80, Position))
			Position = transform.position+new Vector3(Random.Range(MapSize, -MapSize), 0, Random.Range(MapSize, -MapSize));
		
		GameObject MissionObject = (GameObject)Instantiate(Mission_Types[Random.Range(0, Mission_Types.Length)], Position, Quaternion.identity);
		MissionObject.SetActive(true);
		MissionObject.transform.position = Position;
		
		GeneratedMissions = GameObject.FindGameObjectsWithTag("mission");
	}
		
	// Use this for initialization
	void Start () {
		
		wellcome = false;
		teaser = true;
		
		// Marker size is 5% of screen width and is used by all three screen-space markers.
		size = Screen.width*0.05f;
			
		GenerateMission();
		
		updatetimre = 0;
		
		MissionCompletted = false;
		
		if(FinalSound != null)
			audio.PlayOneShot(FinalSound, 0.6f);

		
	}
	
	void Update () {
		
		/// Whan mission done make effetcs and add points
		if(MissionCompletted)
		{
			if(FinalSound != null)
				audio.PlayOneShot(FinalSound, 0.6f);
			
			int missiondonebefore = PlayerPrefs.GetInt("user_died");
			int currentmissiondone = PlayerPrefs.GetInt("user_missiondone")+1;
			
			PlayerPrefs.SetInt("user_missiondone", currentmissiondone);
					
			MissionCompletted = false;
			GeneratedMissions = GameObject.FindGameObjectsWithTag("mission");
			// Recounts tagged missions after a completion. When none are left, 2 upgrade points
			// are added both to the live total and to the persisted totals.
			if(GeneratedMissions.Length == 0)
			{
				NodeSystem.AvaiableUpgradePoint += 2;
				
				int totalUpgradePoints = PlayerPrefs.GetInt("total_upgrade_points")+2;
		        PlayerPrefs.SetInt("total_upgrade_points", totalUpgradePoints);
		        
				NodeSystem.InfoBox = true;
				NodeSystem.InfoBox_Header = "You are accomplished  all map mission!";
				NodeSystem.InfoBox_Text = "Your reward is +2 Upgrade Point! You can regenerate the map for new missions.";
				
				PlayerPrefs.SetInt("upgradepoint", NodeSystem.AvaiableUpgradePoint);
			}
		}
		
		if(!wellcome)
		{
			// Shows the welcome box once, about 351 frames after start, using level counts from
			// NodeSystem.
			if(updatetimre > 350)
			{
				wellcome = true;
				
				NodeSystem.InfoBox = true;
				NodeSystem.InfoBox_Header = "Wellcome Capitan!";
				NodeSystem.InfoBox_Text = "Today we have "+NodeSystem.TotalMission+" possible target objective.\nWe detected in the zone "+NodeSystem.TotalEnemyOnLevel+" object signal." +
					"\nFair Winds and Following Seas Capitan!";
			}
		}
		
		updatetimre++;
		// Refreshes both distances once per 359-frame cycle, so values shown between refreshes can
		// lag.
		if(updatetimre > 358)
		{			
			if(SelectedResupply != null)
				NearestOilRigDistance = Vector3.Distance(MainShip.transform.position, SelectedResupply.transform.position);
				
			if(SelectedMission != null)
				NodeSystem.NearestMissionDistance = Vector3.Distance(MainShip.transform.position, SelectedMission.transform.position);
				
			updatetimre = 0;
		}
		
	}
	
	public Texture[] GUIIcons;
	
	public GUISkin GUIcustomSkin;

	void OnGUI () {
		
		GUI.skin = GUIcustomSkin;

		Base();

		NearestoilRig();
		
		Mission();
			
		Type = NodeSystem.HUDType;
	}
	
	public float size;
	
	public virtual void NearestoilRig () {
		
		if(SelectedResupply != null)
		{
			// Projects the point at ground height (y=0). z > 0 means the point is in front of the
			// camera, which keeps markers behind the view from being drawn.
			Vector3 p1 = Camera.main.WorldToScreenPoint(new Vector3(SelectedResupply.transform.position.x, 0, SelectedResupply.transform.position.z)); 
			
			if(p1.z > 0)
			{
				// Screen Y starts at the bottom while GUI Y starts at the top, so it is flipped,
				// and the icon is raised one size so it sits above the point.
				GUI.DrawTexture (new Rect (p1.x-size*0.5f, Screen.height-p1.y-size, size, size), GUIIcons[1]);
				
				if (GUI.Button (new Rect (p1.x-size*0.8f*0.5f, Screen.height-p1.y-size, size*0.8f, size*0.8f), ""))
					NodeSystem.ItemGetString = "Resupply "+NearestOilRigDistance.ToString("F1")+" m";
			}
		}
	}
			
	public float NearestOilRigDistance;
	
	public GameObject nearestOilRig;
		
	public GameObject MainBase;
	public virtual void Base () {
		
		if(MainBase != null)
		{
			Vector3 p1 = Camera.main.WorldToScreenPoint(new Vector3(MainBase.transform.position.x, 0, MainBase.transform.position.z));
			
			if(p1.z > 0)
			{
				GUI.DrawTexture (new Rect (p1.x-size*0.5f, Screen.height-p1.y-size, size, size), GUIIcons[0]);
				
				if (GUI.Button (new Rect (p1.x-size*0.8f*0.5f, Screen.height-p1.y-size, size*0.8f, size*0.8f), ""))
					NodeSystem.ItemGetString = "基地 "+Vector3.Distance(MainShip.transform.position, MainBase.transform.position).ToString("F1")+" 米";
			}
		}		
		
	}
		
	public GameObject NearestMission;
	
	public virtual void Mission () {
		
		if(SelectedMission != null)
		{
			Vector3 p1 = Camera.main.WorldToScreenPoint(new Vector3(SelectedMission.transform.position.x, 0, SelectedMission.transform.position.z)); 
			
			if(p1.z > 0)
			{
				GUI.DrawTexture (new Rect (p1.x-size*0.5f, Screen.height-p1.y-size, size, size), GUIIcons[2]);
				
				if (GUI.Button (new Rect (p1.x-size*0.8f*0.5f, Screen.height-p1.y-size, size*0.8f, size*0.8f), ""))
				{
					NodeSystem.InfoBox = true;
					NodeSystem.InfoBox_Header = "Mission Objective:";
					NodeSystem.InfoBox_Text = ((missioninfo)SelectedMission.GetComponent(typeof(missioninfo))).info;
				}	
			}				
		}
	}
	
	public virtual GameObject FindClosest (string tag) {
        /// Find All Objects With The Tag
		GameObject[] gos = GameObject.FindGameObjectsWithTag(tag);
		
		GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
      
        foreach (GameObject go in gos) 
        {
            Vector3 diff = go.transform.position - position;
            // Compares squared distances, which avoids square roots and gives the same order.
            // Returns null when no object has the tag.
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance) 
            {
                closest = go;
                distance = curDistance;
            }
        }
        
        return closest;
	}
	
	public AudioClip FinalSound;
	/// <summary>
	/// Coroutine that loads mainmusic.mp3 from the persistent data folder. Yielding the request
	/// pauses it until the load finishes, then it stores the clip as FinalSound, streamed rather
	/// than 3D, and plays it once.
	/// </summary>
	public virtual System.Collections.IEnumerator MusicLoadFromDisk () {
		
		string file_ = "file://" + Application.persistentDataPath + "/mainmusic.mp3";
		
		WWW www = new WWW(file_);
		yield return www;
		
		if(www.isDone)
		{
			FinalSound = www.GetAudioClip (false, true);
			
			if(FinalSound != null)
				audio.PlayOneShot(FinalSound, 0.6f);
		}
	}
}
