/*
 * Runs an upgrade screen. Each upgrade slot's level is stored in PlayerPrefs under the keys "0" to
 * "49" and mirrored in UpgradePoint, and a shared pool of spendable points is stored under
 * "upgradepoint". Start loads the levels and the pool. Each OnGUI call then draws one of six pages
 * chosen by GUIScreen, spends pool points on clicked rows, recomputes every ship stat from the
 * levels and draws the stat text the page prepared. Update eases the camera toward the mount for
 * the current page. Levels reach storage only through SaveSettings, which the save and revert
 * buttons call.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class Upgrade : MonoBehaviour
{
	
	
	
	public AudioClip ClickSound;

	/// <summary>
	/// Indexed by slot number, holding that slot's level. StandardVaraiablesCount reads slots 1 to
	/// 26, and the rows on the pages only raise a level while it is below 10.
	/// </summary>
	public int[] UpgradePoint;
	/// <summary>
	/// Spendable pool. Each "+" click that succeeds takes one point from it, and the revert button
	/// adds back the sum of slots 0 to 26.
	/// </summary>
	public int AvaiableUpgradePoint;
	public GameObject MainCamera;
	/// <summary>
	/// Indexed by GUIScreen, so it needs an entry for each of the six pages (0 to 5).
	/// </summary>
	public GameObject[] CamPos;
	
	bool notApplied;
	float bigtextsize;
	
	public Texture ForGroundTexture;
	/// <summary>
	/// Also indexed by GUIScreen, so it needs six entries.
	/// </summary>
	public Texture[] indicatorposition;
	
	public int soundOn;
	
	public bool AndroidMode;
	
	public int totalPoint;
	
	public Texture backGround;
	public Texture[] Indicator_ICONS;
	
	/// <summary>
	/// Indexed by a slot's level. Levels reached through the "+" buttons stay in 0 to 10, so this
	/// needs an entry for each of those 11 levels.
	/// </summary>
	public Texture[] UPGRADE_ICONS;
	
	/// <summary>
	/// Current page, from 0 to 5. The next button wraps it from 5 back to 0.
	/// </summary>
	public int GUIScreen;
	public GUISkin GUIcustomSkin;
	
	public Vector2 _screen;
	public float step;
	
	/// <summary>
	/// Horizontal positions as fractions of screen width. xpos is the button column, xpos2 is the
	/// label column and xpos3 is the stat text column. OnGUI eases each one toward its resting
	/// value every frame.
	/// </summary>
	public float xpos;
	public float xpos2;
	public float xpos3;

	public Texture[] GUIICONS;
	/// <summary>
	/// The entry whose index equals the new GUIScreen is enabled and all the others are disabled
	/// when the page changes.
	/// </summary>
	public GameObject[] GUIShipGameObjects;

	/// <summary>
	/// Filled by the current page method and drawn by StandardVaraiablesCount later in the same
	/// OnGUI call.
	/// </summary>
	public string InfoLine1;
	public string InfoLine2;
	public string InfoLine3;
	
	/// <summary>
	/// These initial values are replaced by StandardVaraiablesCount on the first OnGUI call.
	/// </summary>
	public int Ship_Health = 2500;	
	public int Ship_OilTank = 3500;
	public int Ship_BatteryCapacity = 50;	
	public float Ship_BatteryRechargeEfficiency = 0.15f;	
	
	public float ReloadTimeMultipiler = 0.12f;	
	public int TorpedoRange = 1800;	
	public int TorpedoSpeed = 9;	
	public int TorpedoDamage = 500;	
	public int TorpedoMaxAmount = 19;	
	 
	public int Ship_MaxPropulsion = 35;	
	public int Ship_MaxDepht = 29;	
	public float Ship_MaxTurnSpeed = 0.12f;	
	public float Ship_SpeedUpVelocity = 0.1f;	
	public float Ship_DiveForce = 3.2f;	
	
	public int Radar_Range= 400;
	public int Targeting_Range = 250;
	public int AirDefense_shootinterval = 25;
	public int AirDefense_Maxammo = 150;
	
	public int AirDefense_ammo = 100;
	
	public int AntiTorpedoAlive = 500;
	public int AntiTorpedoAmount = 15;
	public int SilentMode_detectionrange = 200;
	public int CollectableItemDetectorRange = 150;
	public float TargetingSensivity = 2.5f;
	public float TechPointGeneration = 0;
	public float StartingTechPoint = 0;
	
	public int HealthRegeneration = 0; 
	

	public virtual void Start ()
	{		
		soundOn= PlayerPrefs.GetInt("sound");
		
		GUIScreen=  0;
		// Screen size is cached once, so the layout does not follow a resolution change after
		// Start.
		_screen.x = Screen.width;  _screen.y = Screen.height;
		
		// The array must exist before LoadSettings writes into it.
		UpgradePoint = new int[50];
		LoadSettings();
		xpos = 1.8f;
		xpos2 = 1.3f;
		xpos3 =-0.5f;
		
		
		
		notApplied = false;
		
		AvaiableUpgradePoint = PlayerPrefs.GetInt("upgradepoint");
			
		 // Font size scales with width. For example, 1920 / 55 gives 34 under integer division.
		 GUIcustomSkin.label.fontSize = Screen.width/55;
		bigtextsize = Screen.width/40;
		 
		
		
		
		AndroidMode = true;
		
		
		
		int totalpt = PlayerPrefs.GetInt("total_upgrade_points");
		int usermissions = PlayerPrefs.GetInt("user_missiondone");
		
		int availablePoints = PlayerPrefs.GetInt("upgradepoint");
		string sendstring = "AvaiableUpgrade[ " + availablePoints + " ] TotalPoints[ " + totalpt + " ] Missions[ " + usermissions + " ]";
		 
		// The activity summary is only sent when this stored flag equals 1.
		if (PlayerPrefs.GetInt("177")== 1 ){
			StartCoroutine(Post_IndividualUserAcitivy(sendstring));
		}
		
 
	}
	 
	 
	
	/// <summary>
	/// Builds a request from a file name based on the stored user ID and the summary string, with
	/// both values URL-escaped. It sends the request as a GET through WWW, and the coroutine
	/// resumes once the request finishes.
	/// </summary>
	public virtual IEnumerator Post_IndividualUserAcitivy(string s2){
		string IDFile = "ID" + PlayerPrefs.GetString("user_ID")+ ".xml"; 
		string PHP_File_Link = "http://game-stats.example/android/gameassets/unique/write.php";
		string postURL = 	PHP_File_Link + "?" +"&s1="+WWW.EscapeURL(IDFile)+  "&s2="+WWW.EscapeURL(s2);
		WWW www = new WWW(postURL);     
		yield return www ;
		new WaitForSeconds(50);		
	}
	
	
	
	
	/// <summary>
	/// Reads every stored slot into UpgradePoint. A missing key is stored as level 0, as the
	/// array slot holds it.
	/// </summary>
	public virtual void LoadSettings(){		
		
		
		for (int i=0; i<50 ; i++){
		
			if (PlayerPrefs.HasKey(i.ToString() )){
				UpgradePoint[i] = PlayerPrefs.GetInt(i.ToString() );
			} else {		
					PlayerPrefs.SetInt(i.ToString(), 0 ); //first time start up
			}
		
		}
		
		
	}
	
	
	
	/// <summary>
	/// Sums the levels of slots 0 to 26, which covers every slot the pages can raise. The revert
	/// button uses this total to refund points. Missing keys are written as 0 and add nothing.
	/// </summary>
	public virtual void  GetPointsSettings (){
	 
		totalPoint = 0;
		for (int i=0; i<27 ; i++){
			if (PlayerPrefs.HasKey(i.ToString() )){
				UpgradePoint[i] = PlayerPrefs.GetInt(i.ToString() );
				totalPoint+= UpgradePoint[i];
			} else {
				PlayerPrefs.SetInt(i.ToString(), 0 ); //first time start up
			}
		}	
		
		print("Total current point:" + totalPoint);
		
		
		
	}
	
	/// <summary>
	/// Writes all 50 levels and the pool. This is the only place in this class where levels are
	/// saved, so clicks on "+" are lost if the scene is left without calling it.
	/// </summary>
	public virtual void SaveSettings(){
		
		
		for (int i=0; i<50 ; i++){
			PlayerPrefs.SetInt(i.ToString(), UpgradePoint [i] );
		}	
	
		 PlayerPrefs.SetInt("upgradepoint", AvaiableUpgradePoint );
		 notApplied = false;
		
	}
	
	/// <summary>
	/// Zeroes every level both in memory and in storage. The pool is left unchanged, so callers
	/// must refund it first.
	/// </summary>
	public virtual void ResetSettings(){
		for (int i=0; i<50 ; i++){
			PlayerPrefs.SetInt(i.ToString(), 0);
			UpgradePoint [i] = 0;
		}	
		
	}
	
	public virtual void  Update ()
	{		 
		// Each frame the camera closes a fraction Time.deltaTime * 2 of the remaining gap, for
		// example 2/60 of it at 60 fps. This gives an eased approach rather than a fixed-speed
		// move.
		MainCamera.transform.position =	 
		Vector3.Lerp(MainCamera.transform.position, CamPos[  GUIScreen].transform.position, Time.deltaTime*2.0f);
		 
		MainCamera.transform.rotation =
		Quaternion.Lerp(MainCamera.transform.rotation, CamPos[  GUIScreen].transform.rotation, Time.deltaTime*2.0f);

	}
	
	
	/// <summary>
	/// Derives every stat as a base value plus level times a step. For example, slot 1 at level 3
	/// gives 2500 + 1500 = 4000 health. The GUI.Label calls at the end mean this method must run
	/// inside OnGUI.
	/// </summary>
	public virtual void StandardVaraiablesCount (){
		Ship_Health = 2500 + UpgradePoint[ 1 ] * 500;
		Ship_OilTank =  3500 + UpgradePoint[ 2 ] * 800 ;
		Ship_BatteryCapacity =  100 + UpgradePoint[ 3 ] * 35; 
		Ship_BatteryRechargeEfficiency =  0.35f + UpgradePoint[ 4 ] * 0.2f; 
		
		ReloadTimeMultipiler = 0.12f + UpgradePoint[ 5 ] * 0.09f;
		TorpedoRange =  1800 + UpgradePoint[ 6 ] *	 400;
		// The cast truncates, so level 3 gives 9 + 1.5 = 10.5, which becomes 10.
		TorpedoSpeed =  (int)( 9 + UpgradePoint[ 7 ] *	0.5f);
		TorpedoDamage =  700 + UpgradePoint[ 8 ]  * 220;
		TorpedoMaxAmount= 19 + UpgradePoint[ 9 ]  * 5;
		
		Ship_MaxPropulsion =  (int)(35 + UpgradePoint[ 10 ] * 2.5f);
		Ship_MaxDepht =  35 + UpgradePoint[ 11 ] *3;
		Ship_MaxTurnSpeed =0.22f +  UpgradePoint[ 12 ] * 0.09f;
		Ship_SpeedUpVelocity =0.1f +  UpgradePoint[ 13 ] * 0.02f;
		Ship_DiveForce = 4.2f + UpgradePoint[ 14 ] * 0.25f;
		
		Radar_Range =	400 + UpgradePoint[ 15 ]  *  35;
		Targeting_Range = 250 + UpgradePoint[ 16 ]  * 30;
        // This stat falls with level, so level 10 gives 25 - 20 = 5.
        AirDefense_shootinterval = 25 - UpgradePoint[ 17 ]  * 2;
        AirDefense_Maxammo = 150 + UpgradePoint[ 18 ]  * 60;
		// Current ammo is refilled to the new maximum on every recompute.
		AirDefense_ammo = AirDefense_Maxammo;
		
		AntiTorpedoAlive = 500 + UpgradePoint[ 19 ]  * 100;
		AntiTorpedoAmount = 15 + UpgradePoint[ 20 ]  * 3;
		// This stat also falls with level, so level 10 gives 150 - 100 = 50.
		SilentMode_detectionrange = 150 - UpgradePoint[ 21 ]  * 10;
		CollectableItemDetectorRange = 150 + UpgradePoint[ 22 ]  * 20;
		TargetingSensivity = 2.5f + UpgradePoint[ 23 ]  * 0.5f;
		
		
		TechPointGeneration  = 0 + UpgradePoint[ 24 ]  * 0.003f;
		StartingTechPoint  = 0 + UpgradePoint[ 25 ]  * 1;
		
		HealthRegeneration =0 + UpgradePoint[ 26 ]  * 15;
		
		 
		
		// All three columns start at the same x and only their widths differ. The labels slide in
		// from xpos3 = -0.5 as it eases toward 0.
		GUI.Label(new Rect(_screen.x*	xpos3,  _screen.y*0.1f ,_screen.x*0.16f,    _screen.y*0.9f   ),InfoLine1 );
		GUI.Label(new Rect(_screen.x*	xpos3,  _screen.y*0.1f ,_screen.x*0.22f,    _screen.y*0.9f   ),InfoLine2 );
		GUI.Label(new Rect(_screen.x*	xpos3,  _screen.y*0.1f ,_screen.x*0.26f,    _screen.y*0.9f   ), InfoLine3);
		
	}
	
	
	
	
	

 
	public virtual void OnGUI (){
		 
		GUI.skin = GUIcustomSkin;
		GUI.depth= 0;
        // Row spacing is 15% of screen height, so a 1000-pixel-tall screen gives rows 150 pixels
        // apart.
        step = _screen.y * 0.15f;
		
		
		// These calls ease the columns from their offset start values toward their resting
		// positions, which produces the slide-in. The next button resets the start values so that
		// each new page slides in again.
		xpos3 = Mathf.Lerp(xpos3,0, Time.deltaTime*2);
		xpos= Mathf.Lerp(xpos,0.78f, Time.deltaTime*1.8f);
		xpos2= Mathf.Lerp(xpos2,0.67f, Time.deltaTime*2.2f);
		
		
		
		// The page method sets InfoLine1 to InfoLine3 from the stat fields before
		// StandardVaraiablesCount recomputes them below. The strings therefore carry the values
		// from the previous OnGUI call.
		if(GUIScreen == 0){ Upgrade_General();}
		if(GUIScreen == 1){ ShipMovement_General();}
		if(GUIScreen == 2){ Torpedo_General();}
		if(GUIScreen == 3){ AirDefense_General();}
		if(GUIScreen == 4){ Tactics_General();}
		if(GUIScreen == 5){ DetectorsSensors_General();}
		
		
		
	// IMGUI draws in call order, so this full-screen texture lies over the page rows. The stat
	// labels and buttons drawn after it appear on top of it.
	GUI.DrawTexture( new Rect(0,  0,  Screen.width, Screen.height), ForGroundTexture, ScaleMode.StretchToFill);
		
		
		GUI.DrawTexture( new Rect(	Screen.width*0.85f,  Screen.height*0.87f,  
		
			Screen.width*0.15f,  Screen.height*0.07f
		
		),		
		indicatorposition[GUIScreen] , ScaleMode.StretchToFill);
		
		StandardVaraiablesCount();
		
		
		
		GUI.Label(new Rect(_screen.x*0.9f,_screen.x*0.005f,_screen.x*0.05f,  _screen.y*0.1f),  ""+AvaiableUpgradePoint);
		 
		 
		// Save button. It stores levels and the pool before loading the main menu scene.
		if (GUI.Button(new Rect(	0,  _screen.y*0.9f,  _screen.x*0.2f,  _screen.y*0.1f),"" 
		)){
			
			SaveSettings();
			Application.LoadLevel("MainMenu"); 
			if(ClickSound!=null && soundOn ==1){ audio.PlayOneShot(ClickSound);}
		}
		
		// Revert button. It saves the current levels, sums them into the pool, stores the pool,
		// then zeroes and saves all levels. For example, spent levels totalling 7 with a pool of 3
		// leave a pool of 10 and every slot at 0.
		if (GUI.Button(new Rect(_screen.x *0.2f,_screen.y *0.9f, _screen.x*0.2f, _screen.y*0.1f),"" )  ){

			SaveSettings();
							 
			
			 
			  
			GetPointsSettings();
			 print("revert");
			 AvaiableUpgradePoint+=totalPoint;
			 
			 PlayerPrefs.SetInt("upgradepoint", AvaiableUpgradePoint);
				 
			 
			 
			 ResetSettings();
			SaveSettings();
			  if(ClickSound!=null && soundOn ==1){ audio.PlayOneShot(ClickSound);}
		}
		
		
		if (  GUI.Button(new Rect(_screen.x*0.8f,_screen.y*0.9f, _screen.x*0.2f, _screen.y*0.1f),"" )){
			
			if(ClickSound!=null && soundOn ==1){ audio.PlayOneShot(ClickSound);}
			
			xpos = 1.5f;
			xpos2 = 1.5f;
			xpos3 =-0.5f;
		
			GUIScreen= GUIScreen+1 ;
			
			// Wraps the page index after the sixth page back to the first.
			if ( GUIScreen >5){ GUIScreen = 0;}
			
		 	if(GUIShipGameObjects.Length > 0){
				for (int i = 0; i < GUIShipGameObjects.Length ; i++) {
					if(GUIScreen == i){ GUIShipGameObjects[i].SetActive(true); }else{ GUIShipGameObjects[i].SetActive(false); }
				}
			}
		}
	}  
		
	 
	
	
	
	
	
	
	
	
	/// <summary>
	/// Each page pairs a list of row labels with a parallel list of slot indices, and row i raises
	/// slot texbarnumbersarray[i]. This page shows slots 1, 2, 3, 4 and 26.
	/// </summary>
	public virtual void Upgrade_General(){
		
		 
		
		
		
		    InfoLine1 = "船血量:" 
			+"\n燃料:"
			+"\n电池:"
			+"\n电池充电:"
			+"\n+血量 / 10sec:"
			;
			
			
			
			// Shows the stats as StandardVaraiablesCount last computed them. Recharge efficiency
			// is formatted to one decimal place.
			InfoLine2 = 
				Ship_Health + "\n"
				+ Ship_OilTank + "\n"
				+ Ship_BatteryCapacity + "\n"
				+ Ship_BatteryRechargeEfficiency .ToString("F1")+ "\n"
				+ HealthRegeneration;
 			InfoLine3 =  
			
				"Sp"
				+"\nl"
				+"\nkA"
				+"\nA/s"
				+"\nSp";
				
				
				
 		
		GUI.Label(new Rect(_screen.x*	xpos2,  0 ,_screen.x*0.3f,    _screen.y*0.1f   ),"船升级" );
				
		Array textbars = new Array(new object[] { "血量", "燃料容量", "电池容量", "电池充电效率", "血量回复增强" });
		Array texbarnumbersarray = new Array(new object[] { 1,2,3,4,26});
		
		for (int i=0; i<textbars.length; i++){			
			
			GUI.Label(new Rect(_screen.x*	xpos2,_screen.y*0.08f + step*i ,_screen.x*0.3f,    _screen.y*0.1f   ),""+textbars[i] );
			
			// Each row's label sits at 0.08h + step*i, with its button 0.05h below. On a
			// 1000-pixel-tall screen, row 2 has its label at 380 and its button at 430.
			Rect stat_PointRect = new Rect(_screen.x*	xpos, _screen.y*0.08f +step*i+ _screen.y*0.05f ,_screen.x*0.2f,    _screen.y*0.07f   );
			
			// The level picks which icon is drawn under the "+" button.
			GUI.DrawTexture(  stat_PointRect , UPGRADE_ICONS[ 	UpgradePoint[ (int)texbarnumbersarray[i] ] ]); 
			 
			if( UpgradePoint[ (int)texbarnumbersarray[i] ] < 10){	
				
				// The button is not drawn at level 10, so a full slot cannot be clicked.
				if (GUI.Button(  stat_PointRect ,"+")){
					
					// The click sound plays even when the pool is empty and nothing changes.
					if(ClickSound!=null && soundOn ==1){ audio.PlayOneShot(ClickSound);}
						// A successful click moves exactly one point from the pool into this slot.
						if(UpgradePoint[ (int)texbarnumbersarray[i] ]  < 10  && AvaiableUpgradePoint > 0){ 
							AvaiableUpgradePoint -= 1; 		
							notApplied = true;
							UpgradePoint[(int)texbarnumbersarray[i] ]++;
						}
						
				}	 
		
			}
			
			
		}
		
		
		
		
				
		
		
		
	}
	
	
	
	
	/// <summary>
	/// Torpedo page for slots 5 to 9.
	/// </summary>
	public virtual void Torpedo_General(){		 
		 
			InfoLine1 = 
			""
			+"鱼雷射程:"
			+"\n鱼雷伤害:"
			+"\n鱼雷数量:"
			+"\n鱼雷速度:"
			;
			
			
			// Range is shown scaled by 0.1 and rounded, so 1800 displays as 180.
			InfoLine2 = 
				 (TorpedoRange *0.1f).ToString("F0")+ "\n"
				+ TorpedoDamage+ "\n"
				+ TorpedoMaxAmount+ "\n"
				+ TorpedoSpeed+ ""; 
		 
			InfoLine3 = 
				"m"
				+"\nSp"
				+"\n"
				+"\nm/s";
		 
 		
		GUI.Label(new Rect(_screen.x*	xpos2,  0 ,_screen.x*0.3f,    _screen.y*0.1f   ),"鱼雷升级" );
				
		Array textbars = new Array(new object[] { "鱼雷再装填时间", "鱼雷射程", "鱼雷速度", "鱼雷伤害", "鱼雷数量" });
		Array texbarnumbersarray = new Array(new object[] { 5,6,7,8,9});
		
		for (int i=0; i<textbars.length; i++){			
			
			GUI.Label(new Rect(_screen.x*	xpos2,_screen.y*0.08f + step*i ,_screen.x*0.3f,    _screen.y*0.1f   ),""+textbars[i] );
			
			Rect stat_PointRect = new Rect(_screen.x*	xpos, _screen.y*0.08f +step*i+ _screen.y*0.05f ,_screen.x*0.2f,    _screen.y*0.07f   );
			
			GUI.DrawTexture(  stat_PointRect , UPGRADE_ICONS[ 	UpgradePoint[ (int)texbarnumbersarray[i] ] ]); 
			 
			if( UpgradePoint[ (int)texbarnumbersarray[i] ] < 10){	
				
				if (GUI.Button(  stat_PointRect ,"+")){
					
					if(ClickSound!=null && soundOn ==1){ audio.PlayOneShot(ClickSound);}
						if(UpgradePoint[ (int)texbarnumbersarray[i] ]  < 10  && AvaiableUpgradePoint > 0){ 
							AvaiableUpgradePoint -= 1; 		
							notApplied = true;
							UpgradePoint[(int)texbarnumbersarray[i] ]++;
						}
						
				}	 
		
			}
			
			
		}
		
		
		
		
	}
	
	
	
	
	/// <summary>
	/// Movement page for slots 10 to 14.
	/// </summary>
	public virtual void ShipMovement_General(){
		
		
			InfoLine1 = 
			"引擎:" 
			+"\n最大潜深:"
			+"\n转向速度:"
			+"\n下潜速度:"
			;
			
			
			InfoLine2 = 
				Ship_MaxPropulsion + "\n"
				+ Ship_MaxDepht + "\n"
				+ Ship_MaxTurnSpeed+ "\n"
				+ (Ship_DiveForce * 0.35f).ToString("F2")+ "";
			InfoLine3 =  
				"kW"
				+"\nm"
				+"\nD"
				+"\n"
				;
				
 		
		GUI.Label(new Rect(_screen.x*	xpos2,  0 ,_screen.x*0.3f,    _screen.y*0.1f   ),"舰船移动" );
				
		Array textbars = new Array(new object[] { "引擎", "最大潜深", "转向速度", "舰船加速", "下潜速度" });
		Array texbarnumbersarray = new Array(new object[] { 10,11,12,13,14});
		
		for (int i=0; i<textbars.length; i++){			
			
			GUI.Label(new Rect(_screen.x*	xpos2,_screen.y*0.08f + step*i ,_screen.x*0.3f,    _screen.y*0.1f   ),""+textbars[i] );
			
			Rect stat_PointRect = new Rect(_screen.x*	xpos, _screen.y*0.08f +step*i+ _screen.y*0.05f ,_screen.x*0.2f,    _screen.y*0.07f   );
			
			GUI.DrawTexture(  stat_PointRect , UPGRADE_ICONS[ 	UpgradePoint[ (int)texbarnumbersarray[i] ] ]); 
			 
			if( UpgradePoint[ (int)texbarnumbersarray[i] ] < 10){	
				
				if (GUI.Button(  stat_PointRect ,"+")){
					
					if(ClickSound!=null && soundOn ==1){ audio.PlayOneShot(ClickSound);}
						if(UpgradePoint[ (int)texbarnumbersarray[i] ]  < 10  && AvaiableUpgradePoint > 0){ 
							AvaiableUpgradePoint -= 1; 		
							notApplied = true;
							UpgradePoint[(int)texbarnumbersarray[i] ]++;
						}
						
				}	 
		
			}
			
			
		}
		
		
		
		
		
	}
	
	
	
	
	/// <summary>
	/// Air defense page with two rows, for slots 17 and 18. Its stat text shows only the maximum
	/// ammo.
	/// </summary>
	public virtual void AirDefense_General(){
		
			InfoLine1 = 
			"防空弹药:";
			
			InfoLine2 = 
				""+ AirDefense_Maxammo;
			InfoLine3 =  ""
				;
 		
		GUI.Label(new Rect(_screen.x*	xpos2,  0 ,_screen.x*0.3f,    _screen.y*0.1f   ),"防空" );
				
		Array textbars = new Array(new object[] { "再装填间隔 ", "弹药最大值" });
		Array texbarnumbersarray = new Array(new object[] { 17,18});
		
		for (int i=0; i<textbars.length; i++){			
			
			GUI.Label(new Rect(_screen.x*	xpos2,_screen.y*0.08f + step*i ,_screen.x*0.3f,    _screen.y*0.1f   ),""+textbars[i] );
			
			Rect stat_PointRect = new Rect(_screen.x*	xpos, _screen.y*0.08f +step*i+ _screen.y*0.05f ,_screen.x*0.2f,    _screen.y*0.07f   );
			
			GUI.DrawTexture(  stat_PointRect , UPGRADE_ICONS[ 	UpgradePoint[ (int)texbarnumbersarray[i] ] ]); 
			 
			if( UpgradePoint[ (int)texbarnumbersarray[i] ] < 10){	
				
				if (GUI.Button(  stat_PointRect ,"+")){
					
					if(ClickSound!=null && soundOn ==1){ audio.PlayOneShot(ClickSound);}
						if(UpgradePoint[ (int)texbarnumbersarray[i] ]  < 10  && AvaiableUpgradePoint > 0){ 
							AvaiableUpgradePoint -= 1; 		
							notApplied = true;
							UpgradePoint[(int)texbarnumbersarray[i] ]++;
						}
						
				}	 
		
			}
			
			
		}
		
		
		 
		
	}
	
	
	
	
	/// <summary>
	/// Tactics page for slots 15, 16, 19, 20 and 21.
	/// </summary>
	public virtual void Tactics_General(){
			
			
			
			InfoLine1 = 
			"雷达范围:" 
			+"\n锁定距离:"
			+"\n防空弹药:"
			+"\n启动反制鱼雷:"
			+"\n反制鱼雷数量:"
			+"\n安静模式范围:"
			;
			
			
			InfoLine2 = 
				Radar_Range+ "\n"
				+ Targeting_Range+ "\n"
				+ AirDefense_Maxammo+ "\n"
				+ (AntiTorpedoAlive/60)+ "\n"
				+ AntiTorpedoAmount+ "\n"
				+ SilentMode_detectionrange;			
				
			InfoLine3 =  
			"m"
			+ "\nm"
			+ "\ns"
			+ "\ns"
			+ "\n";
		
 		
		GUI.Label(new Rect(_screen.x*	xpos2,  0 ,_screen.x*0.3f,    _screen.y*0.1f   ),"战术系统" );
				
		Array textbars = new Array(new object[] { "雷达范围", "锁定距离","反制鱼雷生效时间", "反制鱼雷最大数量", "安静模式效率" });
		Array texbarnumbersarray = new Array(new object[] { 15,16,19,20,21});
		
		for (int i=0; i<textbars.length; i++){			
			
			GUI.Label(new Rect(_screen.x*	xpos2,_screen.y*0.08f + step*i ,_screen.x*0.3f,    _screen.y*0.1f   ),""+textbars[i] );
			
			Rect stat_PointRect = new Rect(_screen.x*	xpos, _screen.y*0.08f +step*i+ _screen.y*0.05f ,_screen.x*0.2f,    _screen.y*0.07f   );
			
			GUI.DrawTexture(  stat_PointRect , UPGRADE_ICONS[ 	UpgradePoint[ (int)texbarnumbersarray[i] ] ]); 
			 
			if( UpgradePoint[ (int)texbarnumbersarray[i] ] < 10){	
				
				if (GUI.Button(  stat_PointRect ,"+")){
					
					if(ClickSound!=null && soundOn ==1){ audio.PlayOneShot(ClickSound);}
						if(UpgradePoint[ (int)texbarnumbersarray[i] ]  < 10  && AvaiableUpgradePoint > 0){ 
							AvaiableUpgradePoint -= 1; 		
							notApplied = true;
							UpgradePoint[(int)texbarnumbersarray[i] ]++;
						}
						
				}	 
		
			}
			
			
		}
		
		
		 
		
	}
	
	
	
	/// <summary>
	/// Detector page for slots 22 to 25. The loop is the same as on the other pages, with four
	/// rows.
	/// </summary>
	public virtual void DetectorsSensors_General(){
			
			
		InfoLine1 = 
			"货物探测器范围:" 
			+"\n锁定灵敏度:"
			+"\n科技点生成器:"
			+"\n初始科技点数量:"
			;
			
			
			// Tech point generation grows by 0.003 per level, so level 10 shows 0.03.
			InfoLine2 = 
				CollectableItemDetectorRange+ "\n"
				+ TargetingSensivity+ "\n"
				+ TechPointGeneration+ "\n"
				+ StartingTechPoint ;
				
				
			InfoLine3 =  
			"m"
			+"\nm";
		
 		
		GUI.Label(new Rect(_screen.x*	xpos2,  0 ,_screen.x*0.3f,    _screen.y*0.1f   ),"探测器系统" );
				
		
		
		
		
		
				Array textbars = new Array(new object[] { "货物探测器范围", "锁定灵敏度","科技点生成器", "初始科技点数量"  });
		Array texbarnumbersarray = new Array(new object[] {22 ,23,24,25});
		
		for (int i=0; i<textbars.length; i++){			
			
			GUI.Label(new Rect(_screen.x*	xpos2,_screen.y*0.08f + step*i ,_screen.x*0.3f,    _screen.y*0.1f   ),""+textbars[i] );
			
			Rect stat_PointRect = new Rect(_screen.x*	xpos, _screen.y*0.08f +step*i+ _screen.y*0.05f ,_screen.x*0.2f,    _screen.y*0.07f   );
			
			GUI.DrawTexture(  stat_PointRect , UPGRADE_ICONS[ 	UpgradePoint[ (int)texbarnumbersarray[i] ] ]); 
			 
			if( UpgradePoint[ (int)texbarnumbersarray[i] ] < 10){	
				
				if (GUI.Button(  stat_PointRect ,"+")){
					
					if(ClickSound!=null && soundOn ==1){ audio.PlayOneShot(ClickSound);}
						if(UpgradePoint[ (int)texbarnumbersarray[i] ]  < 10  && AvaiableUpgradePoint > 0){ 
							AvaiableUpgradePoint -= 1; 		
							notApplied = true;
							UpgradePoint[(int)texbarnumbersarray[i] ]++;
						}
						
				}	 
		
			}
			
			
		}
		
	}
}
