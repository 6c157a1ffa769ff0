/*
 * Draws a sliding overhead map with GUI calls that shows missions, structures, enemies, jets, the
 * base, an air resupply and the player's ship, and raises a warning flag when armed vessels come
 * close. Update counts frames: it runs the proximity check once per cycle and refreshes the tagged
 * enemy and jet lists at the end of each cycle. OnGUI moves the map toward its shown or hidden
 * position and, while any of it is on screen, calls the draw methods. Every draw method uses the
 * same mirrored projection from world X/Z onto a square panel Screen.height pixels wide, offset by
 * XLerpPos.
 */
using UnityEngine;

[System.Serializable]
public class Map : MonoBehaviour {

	public int Map_Mode;
	public GameObject[] Map_Missions;
	public GameObject[] Map_Resupply;
	public GameObject[] Map_Uboat;
	public GameObject[] Map_VisibleEnemies;
	public GameObject[] Map_TyphoonUboats;
	public GameObject[] Map_Jets;

	public GameObject MainShip;
	public GameObject MainBase;
	public GameObject AirResupply;

	public float IconSize;
	public Texture[] MAPICONS;
	public Texture[] MAPView;
	public Texture[] MAPShipAngle;
	public Texture MAPBackGround;
	
	/// <summary>
	/// Half-width of the mapped world area: world coordinates from -Range to +Range fill the panel
	/// edge to edge. Start sets it back to 3500, so a value set in the Inspector does not last past
	/// Start.
	/// </summary>
	public int Range = 3500;
	/// <summary>
	/// Current horizontal offset of the panel in pixels. It runs from about -1.2*Screen.height
	/// (hidden) to 0 (fully shown).
	/// </summary>
	public int XLerpPos;
	/// <summary>
	/// Frame counter for Update's cycle. It counts up to 251 and then wraps to 0.
	/// </summary>
	public int timer;
	public int XTargetPos;
	
	public GUISkin GUIcustomSkin;
		

	void Start () {
		// Icons are sized from screen height, so they scale with the panel, which is also
		// Screen.height wide.
		IconSize = Screen.height*0.09f;
		Range = 3500;
		MapUpdate();
		// Starts the panel one full width off screen, so it slides in when the map is enabled.
		XLerpPos = (int)-Screen.height;
	}
	

	void MapUpdate () {
		Map_Missions = MissionControll.GeneratedMissions;
		Map_TyphoonUboats = GameObject.FindGameObjectsWithTag("typhoon");
		Map_Jets = GameObject.FindGameObjectsWithTag("airjet");
		Map_Uboat = GameObject.FindGameObjectsWithTag("uboat");
	}
	
	void Update () {
		
		timer++; 
		
		// Runs the vessel proximity check once per cycle, roughly mid-cycle, not every frame.
		if(timer == 147)
			VesselWarnings();
		
		if(timer > 250)
		{
			timer = 0;
			MapUpdate();
		}
	
	}
	
	void OnGUI () {
		
		GUI.skin = GUIcustomSkin;
		
		if(!ShipController.IsGameOver)
		{
			// Eases the offset a fraction of the remaining distance each frame. The int cast
			// truncates toward zero on each step.
			XLerpPos = (int)Mathf.Lerp(XLerpPos, XTargetPos, Time.deltaTime*3);
			
			if(NodeSystem.map_enabled)
				XTargetPos = 0;
			else
				XTargetPos = (int)-(Screen.height*1.2f);
				
			// Skips all drawing once the panel has slid at least its own width off the left edge.
			if(XLerpPos > -Screen.height)
			{
				GUI.DrawTexture(new Rect(0+XLerpPos, 0, Screen.height, Screen.height), MAPBackGround);
				
				/// Draw Mission icons
				if(MissionControll.GeneratedMissions.Length != 0)
				{
					Map_Missions = MissionControll.GeneratedMissions;
					Missions();
				}
				
				/// Draw Resupply icons
				Map_ResupplyE();
				
				/// Draw Main Shio icons
				MainShip_();
				Enemy();
				Base_();
				
				Typhoon();
				
				// Jets are shown only while the ship's Y is above -2 and the map is switched on.
				if(MainShip.transform.position.y > -2 && NodeSystem.map_enabled)
					Jets();
				
				if(NodeSystem.AirResupply)
					Map_AIRResupply();
			}
		}
		
	}
	
	public virtual void Jets () {
		for (int ii = 0; ii < Map_Jets.Length; ++ii) 
		{
			if(Map_Jets[ii] != null)
			{
				// Projection shared by every icon. With Range 3500 and Screen.height 1000, world
				// x=1750 gives 5250/7000*1000 = 750, and the mirror gives 1000-750 = 250 plus
				// XLerpPos. Positive world X therefore draws toward the left.
				float posX = (Map_Jets[ii].transform.position.x+Range)/(Range*2)*Screen.height;
				posX = -(posX - (Screen.height))+XLerpPos;   
				
				float posZ = (Map_Jets[ii].transform.position.z+Range)/(Range*2)*Screen.height;
				// Jet and typhoon icons are drawn at 1.5x size and hidden beyond 90% of the panel
				// width. Other icons are hidden beyond 98%.
				if(posX < Screen.height*0.9f)
					GUI.DrawTexture(new Rect(posX-IconSize*0.75f, posZ-IconSize*0.75f, IconSize*1.5f, IconSize*1.5f), MAPICONS[9]);
			}
			
		}
	}
	
	public virtual void Typhoon () {
		for (int ii = 0; ii < Map_TyphoonUboats.Length; ++ii) 
		{
			if(Map_TyphoonUboats[ii] != null)
			{
				float posX = (Map_TyphoonUboats[ii].transform.position.x+Range)/(Range*2)*Screen.height;
				posX = -(posX - (Screen.height))+XLerpPos;   
				
				float posZ = (Map_TyphoonUboats[ii].transform.position.z+Range)/(Range*2)*Screen.height;
				if(posX < Screen.height*0.9f)
					GUI.DrawTexture(new Rect(posX-IconSize*0.75f, posZ-IconSize*0.75f, IconSize*1.5f, IconSize*1.5f), MAPICONS[8]);
			}
			
		}
	}
		
	public virtual void Base_ () {
		
		float posX = (MainBase.transform.position.x+Range)/(Range*2)*Screen.height;
		posX = -(posX - (Screen.height))+XLerpPos;   
		
		float posZ = (MainBase.transform.position.z+Range)/(Range*2)*Screen.height;
		
		if(posX < Screen.height*0.98f)
			GUI.DrawTexture(new Rect(posX-IconSize/2, posZ-IconSize/2, IconSize, IconSize), MAPICONS[1]);
	}
	
	public virtual void MainShip_ () {
		
		float MiniIconSize = IconSize*1.3f;
		float posX = (MainShip.transform.position.x+Range)/(Range*2)*Screen.height;
		float posZ = (MainShip.transform.position.z+Range)/(Range*2)*Screen.height;
		posX = -(posX - (Screen.height))+XLerpPos; 
		
		   
		// Turns yaw into a 10-degree step counted the other way round. For example, yaw 90 gives
		// 36-9 = 27. View indices are clamped to 1..36, while the ship index can be anywhere from
		// 0 to 36, so MAPShipAngle is indexed up to 36.
		float viewIndex = Mathf.Abs(36-Mathf.Round(Camera.main.transform.eulerAngles.y/10));
		float shipAngleIndex = Mathf.Abs(36-Mathf.Round(MainShip.transform.eulerAngles.y /10));
		
		if(viewIndex < 1) viewIndex = 1;
		if(viewIndex > 36) viewIndex = 36;
		
		if(posX < Screen.height*0.98f)
		{
			GUI.DrawTexture(new Rect(posX-MiniIconSize/2, posZ-MiniIconSize/2, MiniIconSize, MiniIconSize), MAPView[(int)viewIndex]);
			GUI.DrawTexture(new Rect(posX-MiniIconSize/2, posZ-MiniIconSize/2, MiniIconSize, MiniIconSize), MAPShipAngle[(int)shipAngleIndex]);
		}
	}
	
	public virtual void VesselWarnings () {
				
		// Cleared first so the flag reflects only this check. It is set again if any enemy whose
		// name contains "War" is within 500 units on the X/Z plane.
		NodeSystem.Warning_VesselInShootRange = false;
		
		for (int i = 0; i < Map_Uboat.Length; ++i) 
		{
			if(Map_Uboat[i] != null && Map_Uboat[i].name.Contains("War"))
			{	
				float distance = Vector2.Distance(new Vector2(MainShip.transform.position.x, MainShip.transform.position.z), new Vector2(Map_Uboat[i].transform.position.x, Map_Uboat[i].transform.position.z));
				if(distance < 500)
					NodeSystem.Warning_VesselInShootRange = true;
			}
		}
		
	}
	
	public virtual void Enemy () {
		
		for (int i = 0; i < Map_Uboat.Length; ++i) 
		{
			if(Map_Uboat[i] != null)
			{	
				float PosX = (Map_Uboat[i].transform.position.x+Range)/(Range*2)*Screen.height;
				PosX = -(PosX - (Screen.height))+XLerpPos;     
				float PosZ = (Map_Uboat[i].transform.position.z+Range)/(Range*2)*Screen.height;
				
				if(PosX < Screen.height*0.98f)
				{
					// Enemies whose names contain "War" get icon 3. All others get icon 2.
					if(Map_Uboat[i].name.Contains("War"))
						GUI.DrawTexture(new Rect(PosX-IconSize/2, PosZ-IconSize/2, IconSize, IconSize), MAPICONS[3]);
					else
						GUI.DrawTexture(new Rect(PosX-IconSize/2, PosZ-IconSize/2, IconSize, IconSize), MAPICONS[2]);
				}
						
			}
			
		}
		
	}
	
	public virtual void Missions () {
		
		for (int mission = 0; mission < Map_Missions.Length; ++mission) 
		{
			if(Map_Missions[mission] != null) 
			{
				float posX = (Map_Missions[mission].transform.position.x+Range)/(Range*2)*Screen.height;
				float posZ = (Map_Missions[mission].transform.position.z+Range)/(Range*2)*Screen.height;
				
				posX = -(posX - (Screen.height))+XLerpPos;
				
				if(posX < Screen.height*0.98f)
				{
					// The selected mission gets icon 6 and no button. Every other mission gets
					// icon 0 and an invisible button that selects it and opens the info box with
					// its missioninfo text.
					if(MissionControll.SelectedMission == Map_Missions[mission])
						GUI.DrawTexture(new Rect(posX-IconSize/2, posZ-IconSize/2, IconSize, IconSize), MAPICONS[6]);
					else
					{
						GUI.DrawTexture(new Rect(posX-IconSize/2, posZ-IconSize/2, IconSize, IconSize), MAPICONS[0]);
					
						if (GUI.Button (new Rect (posX-IconSize/2, posZ-IconSize/2, IconSize, IconSize), ""))
						{
							MissionControll.SelectedMission = Map_Missions[mission];
							NodeSystem.InfoBox = true;
							NodeSystem.InfoBox_Header = "Mission Objective:";
							NodeSystem.InfoBox_Text = ((missioninfo)MissionControll.SelectedMission.GetComponent(typeof(missioninfo))).info;
						}
					}
				}
			}
		}
				
	}
	
	
	public virtual void Map_ResupplyEtemp () {
		
		for (int i = 0; i < Map_Resupply.Length; ++i) 
		{
			// Unlike the other methods, X here is not mirrored before the offset is added.
			float PosX = ((Map_Resupply[i].transform.position.x+Range)/(Range*2)*Screen.height)+XLerpPos;
			float PosZ = (Map_Resupply[i].transform.position.z+Range)/(Range*2)*Screen.height;
        	
			if(PosX < Screen.height*0.98f)
				GUI.DrawTexture(new Rect(PosX-IconSize/2, PosZ-IconSize/2, IconSize, IconSize), MAPICONS[4]);
		}
	}
	
	public virtual void Map_AIRResupply () {
		
		float posX = (AirResupply.transform.position.x+Range)/(Range*2)*Screen.height;
		posX = -(posX - (Screen.height))+XLerpPos;
		
		float posZ = (AirResupply.transform.position.z+Range)/(Range*2)*Screen.height;
        	
		if(posX < Screen.height*0.98f)
			GUI.DrawTexture(new Rect(posX-IconSize/2, posZ-IconSize/2, IconSize, IconSize), MAPICONS[5]);
		
	}
	
	public virtual void Map_ResupplyE () {
		
		// Reads LevelGenerator.Structure_Positions on every GUI pass, so it always matches the
		// generator's current array.
		for (int i = 0; i < LevelGenerator.Structure_Positions.Length; ++i) 
		{
			float PosX = (LevelGenerator.Structure_Positions[i].x+Range)/(Range*2)*Screen.height;
			PosX = -(PosX - (Screen.height))+XLerpPos;
			
			float PosZ = (LevelGenerator.Structure_Positions[i].z+Range)/(Range*2)*Screen.height;
        	
			if(PosX < Screen.height*0.98f)
				GUI.DrawTexture(new Rect(PosX-IconSize/2, PosZ-IconSize/2, IconSize, IconSize), MAPICONS[4]);
		}
	}
	
	
	public Map()
	{
		Range = 3500;
	}
}
