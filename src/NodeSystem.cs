/*
 * Holds the game's shared state in static fields and runs one scene component that fills them.
 * Awake reads saved PlayerPrefs values (upgrade levels under keys "0" to "49", cash, sound, view
 * distance and difficulty), derives ship and weapon stats from the upgrade levels, and marks the
 * level as generating. Start waits five seconds, clears that flag, counts mission objects, hands a
 * statistics string to ServerCommunication and starts fetching online messages. Each frame, Update
 * refreshes the timer text, the FPS figures and the check of message activation times, while OnGUI
 * draws a loading screen, tooltip pages and a sliding info box. A key/value table read from a text
 * file drives retexturing of scene materials from files in the persistent data path.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

/// <summary>
/// Most members are public static, so other scripts can read and write them without holding a
/// reference to this component; the instance fields hold inspector-assigned assets and
/// per-component counters.
/// </summary>
[Serializable]
public class NodeSystem : MonoBehaviour
{
    //logic 
    [NonSerialized]
    public static bool IsPro;
    [NonSerialized]
    public static Vector2 TouchVelocity;
    [NonSerialized]
    public static int GameTime;
    [NonSerialized]
    public static int TotalEnemyKill;
    [NonSerialized]
    public static int TotalEnemyOnLevel;
    [NonSerialized]
    public static int TotalMoneyEarned;
    [NonSerialized]
    public static int TotalMission;
    [NonSerialized]
    public static int MissionsDone;
    [NonSerialized]
    public static int TotalVisibleObjects;
    [NonSerialized]
    public static bool CargoInRange;
    [NonSerialized]
    public static int DropItemCollectedInSession;
    [NonSerialized]
    public static bool sound;
    [NonSerialized]
    public static bool map_enabled;
    [NonSerialized]
    public static bool AntiTorpedoIsInWater;
    [NonSerialized]
    public static bool AirResupply;
    [NonSerialized]
    public static int AvaiableUpgradePoint;
    [NonSerialized]
    public static bool Warning_VesselInShootRange;
    [NonSerialized]
    public static bool ToolTipp;
    [NonSerialized]
    public static bool AdvencedGameMode;
    [NonSerialized]
    public static int BMC;
    [NonSerialized]
    public static int UpgradePoints;
    [NonSerialized]
    public static bool LevelIsUnderGenerate;
    [NonSerialized]
    public static bool TabletMode;
    [NonSerialized]
    public static float GlobalButtonSize;	
    [NonSerialized]
    public static int ActualZone;
    [NonSerialized]
    public static int game_difficulty;
    [NonSerialized]
    public static bool TraderWindowIsOn;
    [NonSerialized]
    public static int HUDType;
    [NonSerialized]
    public static float NearestMissionDistance;		
    [NonSerialized]
    public static int HighGraphicQuality;
    [NonSerialized]
    public static GameObject TorpedoPlasmaCanonTarget;	
    [NonSerialized]
    public static Vector3 LastPosition;
    [NonSerialized]
    public static bool Underwater;
    [NonSerialized]
    public static float ShipDepht;
    [NonSerialized]
    public static int Hull;
    [NonSerialized]
    public static int MetalCraps;	
    [NonSerialized]
    public static float Cash;
    [NonSerialized]
    public static int Platine;
    [NonSerialized]
    public static int Base_MetalCraps;
    [NonSerialized]
    public static int Base_Gold;
    [NonSerialized]
    public static int Base_Platine;
    [NonSerialized]
    public static float ReloadTimeMultipiler;
    [NonSerialized]
    public static int TorpedoRange;
    [NonSerialized]
    public static int TorpedoSpeed;
    [NonSerialized]
    public static int TorpedoDamage;
    [NonSerialized]
    public static int TorpedoMaxAmount;
    [NonSerialized]
    public static int AntiTorpedoAlive;
    [NonSerialized]
    public static int AntiTorpedoAmount;
    [NonSerialized]
    public static int DroneCount;
    [NonSerialized]
    public static int AutomaticFire;
    [NonSerialized]
    public static int AirDefense_shootinterval;
    [NonSerialized]
    public static int AirDefense_ammo;
    [NonSerialized]
    public static int AirDefense_Maxammo;
    [NonSerialized]
    public static int Radar_Range;
    [NonSerialized]
    public static int Targeting_Range;
    [NonSerialized]
    public static GameObject ItemToCollect;
    [NonSerialized]
    public static bool ColleactorBoatEnabled;
    [NonSerialized]
    public static string ItemGetString;
    [NonSerialized]
    public static float Ship_Health;
    [NonSerialized]
    public static float Ship_OilTank;
    [NonSerialized]
    public static float Ship_BatteryCapacity;
    [NonSerialized]
    public static float Ship_BatteryRechargeEfficiency;
    [NonSerialized]
    public static float Ship_Oxigen;
    [NonSerialized]
    public static float Ship_MaxPropulsion;
    [NonSerialized]
    public static float Ship_MaxDepht;
    [NonSerialized]
    public static float Ship_MaxTurnSpeed;
    [NonSerialized]
    public static float Ship_SpeedUpVelocity;
    [NonSerialized]
    public static float Ship_DiveForce;
    [NonSerialized]
    public static float fps;
    [NonSerialized]
    public static GameObject TorpedoTarget;
    [NonSerialized]
    public static float EMPPulse;
    [NonSerialized]
    public static bool SilentMode_Unloced;
    [NonSerialized]
    public static bool SilentMode;
    [NonSerialized]
    public static float SilentMode_detectionrange;
    [NonSerialized]
    public static int CollectableItemDetectorRange;
    [NonSerialized]
    public static float TargetingSensivity;
    [NonSerialized]
    public static float TechPointGeneration;
    [NonSerialized]
    public static float StartingTechPoint;
    [NonSerialized]
    public static int HealthRegeneration;
    [NonSerialized]
    public static float TechPoint;
    [NonSerialized]
    public static int RepairPack;
    [NonSerialized]
    public static bool Tech_ShieldActive;
    [NonSerialized]
    public static bool Tech_DropItemMagnet;
    [NonSerialized]
    public static bool Tech_TorpedoHack;
    [NonSerialized]
    public static GameObject Tech_MissleTarget;
    [NonSerialized]
    public static bool Tech_TorpedoDamageBoost;
    [NonSerialized]
    public static bool tech_autoantitorpedo;
    [NonSerialized]
    public static bool tech_drone;
    [NonSerialized]
    public static bool tech_oil_drop;
    [NonSerialized]
    public static bool tech_repairpack_drop;
    [NonSerialized]
    public static bool tech_torpedo_drop;
    [NonSerialized]
    public static bool tech_auto_repairer;
    [NonSerialized]
    public static bool tech_air_autodefend;
    [NonSerialized]
    public static bool tech_air_rocetlauncher;
    [NonSerialized]
    public static bool tech_underwaterbattery_recharger;
    [NonSerialized]
    public static bool tech_emppulse;
    [NonSerialized]
    public static bool tech_vesselinrange;
    [NonSerialized]
    public static bool CarrierUnderAtack;
    [NonSerialized]
    public static bool StrategyCamFallback;
    [NonSerialized]
    public static bool LowQualitySettingsTooltipScreen;	
    
    /// <summary>
    /// Upgrade level per slot, where slot i mirrors PlayerPrefs key i.ToString();
    /// StandardVaraiablesCount reads slots 1 to 26.
    /// </summary>
    public int[] UpgradePoint;
    public bool isonline;
    public GameObject SmokeToDiveAfterDie;
    public GUISkin GUIcustomSkin1;
    public GUISkin GUIcustomSkin2;
    
    [NonSerialized]
    public static string TimerText;
    [NonSerialized]
    public static int TimerMin;
    [NonSerialized]
    public static string InfoBox_Header;
    [NonSerialized]
    public static string InfoBox_Text;
    [NonSerialized]
    public static Texture InfoBox_Texture;
    public Texture InfoBox_Background;
    /// <summary>
    /// Goal position of the info box: 0 when shown, minus 55% of screen height when hidden.
    /// </summary>
    public int InfoBoxYPos;
    /// <summary>
    /// Drawn position of the info box, eased toward InfoBoxYPos in HeaderInfo.
    /// </summary>
    public int InfoBoxYPosTarget;
    /// <summary>
    /// Counts HeaderInfo calls while the box is shown; the box closes itself after 3000.
    /// </summary>
    public int InfoBox_timer;
    [NonSerialized]
    public static bool InfoBox;

    /// <summary>
    /// Raw '#'-separated records from the message download.
    /// </summary>
    public string[] OnlineMessage;
    public string[] OnlineMessage_TimeToActivate;
    public string[] OnlineMessage_Header;
    public string[] OnlineMessage_Text;
    public bool OnlineMessage_ShowEnabled;
    /// <summary>
    /// Message slot index checked on this Update; it cycles through all slots.
    /// </summary>
    public int CheckTime;

    //texture download code

    public GameObject www_object;
    /// <summary>
    /// Status text that the download, save and table-loading methods overwrite.
    /// </summary>
    public string Sysinfo;	
    public bool SystemMenu;
    public float bsize;
    public string tex_name ;
    public Texture loadScreenInGame;
    /// <summary>
    /// Index into ToolTippTextures of the tooltip page currently shown.
    /// </summary>
    private int ToolTippPage;
    public Texture[]  ToolTippTextures;
    
    public string url = "http://games.example/android/gameassets/MainScreen.jpg";
    /// <summary>
    /// Source address and target file name for LoadTextureBundleFormWeb; set both before starting
    /// it.
    /// </summary>
    public string fechingUrl;
    public Texture2D FechedTexture;
    /// <summary>
    /// False while LoadTextureBundleFormWeb is running, true once it ends, whether the download
    /// succeeded or not.
    /// </summary>
    public bool subprocess_done;

    //fps metter
    public float updateInterval = 0.5f;
    float accum = 0; // FPS accumulated over the interval
    int frames = 0; // Frames drawn over the interval
    float timeleft; // Left time for current interval
    /// <summary>
    /// Update calls since the last FPS sample; see FPSStatistic.
    /// </summary>
    public int sampleintervall;
    public int sampleCount;
    public float fpsaccum;
    /// <summary>
    /// Running mean of the samples in the current 26-sample batch.
    /// </summary>
    public float avergaeFps;

    public static string ScreenDetails;	
    public static float DPI;


    /************************
     *  assets manager 
     ************************/

    public UnityScript.Lang.Array keys;
    public UnityScript.Lang.Array values;
    
    /// <summary>
    /// Creating both arrays here lets Set work before any Load; Load replaces them.
    /// </summary>
    public NodeSystem()
    {
        keys = new UnityScript.Lang.Array();
        values = new UnityScript.Lang.Array();
    }
    
    
    // Awake
    public virtual void Awake()
    {
        IsPro = true;
        DropItemCollectedInSession = 0;
        game_difficulty = PlayerPrefs.GetInt("level_difficulty");
        // Tooltips are on for difficulty 0 to 4 and off above it.
        if(game_difficulty <= 4)ToolTipp = true;else ToolTipp = false;
        AntiTorpedoIsInWater = true;
        map_enabled = false;
        sound = true;
        // Only a stored 1 under this key enables the online message fetch; FechingOnlineMessages
        // writes 0 back on a download error.
        if(PlayerPrefs.GetInt("177") == 1) isonline = true;else isonline = false ;
        HighGraphicQuality = PlayerPrefs.GetInt("HighGraphicQuality");
        LowQualitySettingsTooltipScreen = false;
        // A missing "lqs" is seeded with 4, which is not below 3, so the tooltip screen stays off
        // unless the stored value is lower.
        if(!PlayerPrefs.HasKey("lqs"))PlayerPrefs.SetInt("lqs",4);
        ToolTippPage = 0;
        if(PlayerPrefs.GetInt("lqs") < 3)LowQualitySettingsTooltipScreen = true;
        // The array must exist before LoadSettings fills it and StandardVaraiablesCount reads it.
        UpgradePoint = new int[50];
        LoadSettings();
        LevelIsUnderGenerate = true;
        // Stats are derived only after LoadSettings has copied the saved upgrade levels, so this
        // order matters.
        StandardVaraiablesCount();
        LoadGameAndVaraiables();
        timeleft = updateInterval;
        Sysinfo = Application.persistentDataPath;
        bsize = Screen.width * .07f;
        // Caps rendering at 60 frames per second; FPS and FPSStatistic measure against this.
        Application.targetFrameRate = 60;	
        MissionsDone = 0;
        map_enabled = true;
        
    }
    
    // SetGUISkinTextSize
    public virtual void SetGUISkinTextSize()
    {
        // Integer division scales the font with screen width, e.g. 1100 px gives a 20 px font.
        GUIcustomSkin1.label.fontSize = Screen.width / 55;
    }
    
    // LoadSettings
    public virtual void LoadSettings()
    {
        // Copies keys "0" to "49" into UpgradePoint; a missing key is written as 0 so later reads
        // find it, and its slot keeps its default 0.
        for (int i = 0; i < 50; ++i)
        {
            if (PlayerPrefs.HasKey(i.ToString()))
            {
                UpgradePoint[i] = PlayerPrefs.GetInt(i.ToString());
            }
            else
            {
                PlayerPrefs.SetInt(i.ToString(), 0);
            }
        }
    }
    
    // GetUserLevel
    public virtual int GetUserLevel()
    {
        // Sums only keys "0" to "24", e.g. levels 2 and 3 with all others 0 give 5; missing keys
        // are created as 0 along the way.
        int total = 0;
        for (int i = 0; i < 25; ++i)
        {
            if (PlayerPrefs.HasKey(i.ToString()))
            {
                total = total + PlayerPrefs.GetInt(i.ToString());
            }
            else
            {
                PlayerPrefs.SetInt(i.ToString(), 0);
            }
        }
        return total;
    }
    
    // Start
    public virtual IEnumerator Start()
    {
        int i = 0;
        // Until this wait ends, LevelIsUnderGenerate stays true and OnGUI keeps drawing the
        // loading screen.
        yield return new WaitForSeconds(5);
        LevelIsUnderGenerate = false;
        SetGUISkinTextSize();
        // Counts only objects tagged "mission" that exist at this moment.
        TotalMission = GameObject.FindGameObjectsWithTag("mission").Length;
        SendGameStatisticToServer();
        InfoBox = false;
        InfoBox_timer = 0;
        StartCoroutine_Auto(FechingOnlineMessages());
        PlayerPrefs.SetInt("user_kills", i);
    }
    
    // Update
    public virtual void Update()
    {
        // GameTimer runs before OnlineMessages so the comparison uses this frame's time text, and
        // FPS runs before FPSStatistic so a sample takes the latest fps.
        GameTimer();
        FPS();
        FPSStatistic();
        OnlineMessages();
    }


    
    // LoadGameAndVaraiables
    public virtual void LoadGameAndVaraiables()
    {
        AvaiableUpgradePoint = PlayerPrefs.GetInt("upgradepoint");
        // Only a stored 1 turns sound on; a missing key reads as 0 and turns it off.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            sound = true;
        }
        else
        {
            sound = false;
        }
        if (PlayerPrefs.HasKey("cash"))
        {
            // Rounds the saved value and raises it to at least 2000, writing the floor back, e.g.
            // 1500.6 becomes 1501 and then 2000.
            Cash = Mathf.Round(PlayerPrefs.GetFloat("cash"));
            if (Cash < 2000)
            {
                Cash = 2000;
                PlayerPrefs.SetFloat("cash", 2000);
            }
        }
        else
        {
            PlayerPrefs.SetFloat("cash", 2000);
            Cash = 2000;
        }
        if (PlayerPrefs.HasKey("ViewDistance"))
        {
            // Each view distance step adds 150 to a base of 200, e.g. 2 gives 500.
            LevelGenerator.CloningDistanceTreshold = 200 + (PlayerPrefs.GetInt("ViewDistance") * 150);
        }
        else
        {
            // A missing key is stored as 1, but the threshold is left unchanged for this run.
            PlayerPrefs.SetInt("ViewDistance", 1);
        }
    }
    
    // SendGameStatisticToServer
    public virtual void SendGameStatisticToServer()
    {
        var id = PlayerPrefs.GetString("user_ID");
        var userlevel = GetUserLevel();
        var gamelevel = PlayerPrefs.GetInt("user_level");
        var diedstatus = PlayerPrefs.GetInt("user_died");
        var diedtime = PlayerPrefs.GetInt("user_died_time");
        var diedonzone = PlayerPrefs.GetInt("user_died_zone");
        var missiond = PlayerPrefs.GetInt("user_missiondone");
        var ld = PlayerPrefs.GetInt("level_density");
        var lda = PlayerPrefs.GetInt("level_difficulty");
        // Average FPS as a whole-number string.
        var FPS = PlayerPrefs.GetFloat("FPSStatistic").ToString("F0");
        var tkill = PlayerPrefs.GetInt("user_kills");
        var ematcoll = PlayerPrefs.GetInt("drop_item_colleted");
        // Joins twelve fields with underscores in a fixed order; the receiver must split them in
        // the same order.
        string stat = id + "_" + tkill + "_" + ld + "_" + lda + "_" + gamelevel + "_" + diedstatus + "_" + diedtime + "_" + diedonzone + "_" + missiond + "_" + ematcoll + "_" + HighGraphicQuality + "_" + FPS;
        // Hands the string over by assigning ServerCommunication.Message; this method sends
        // nothing itself.
        ServerCommunication.Message = stat;
    }
    
    // GameTimer
    public virtual void GameTimer()
    {
        var duration = Time.timeSinceLevelLoad;
        // Splits seconds since level load into minutes and seconds, e.g. 125.7 s gives "02:05";
        // minutes are not capped, so 6000 s gives "100:00".
        var m = (int)(duration / 60); 
        var s = (int)duration % 60;
        TimerMin = m;
        TimerText = String.Format("{0:00}:{1:00}", m, s);
    }
    
    // StandardVaraiablesCount
    public virtual void StandardVaraiablesCount()
    {
        AdvencedGameMode = false;
        GlobalButtonSize = 0.06f;
        //ship
        Ship_Health = 2500 + (UpgradePoint[1] * 500);
        Ship_OilTank = 3500 + (UpgradePoint[2] * 800);
        Ship_BatteryCapacity = 100 + (UpgradePoint[3] * 35);
        Ship_BatteryRechargeEfficiency = 0.35f + (UpgradePoint[4] * 0.09f);
        ReloadTimeMultipiler = 0.12f + (UpgradePoint[5] * 0.09f);
        TorpedoRange = 1800 + (UpgradePoint[6] * 400);
        // The cast truncates, e.g. level 3 gives 10.5, stored as 10.
        TorpedoSpeed = (int)(9 + (UpgradePoint[7] * 0.5f));
        TorpedoDamage = 700 + (UpgradePoint[8] * 220);
        TorpedoMaxAmount = 19 + (UpgradePoint[9] * 5);
        Ship_MaxPropulsion = 35 + (UpgradePoint[10] * 2.5f);
        Ship_MaxDepht = 35 + (UpgradePoint[11] * 3);
        Ship_MaxTurnSpeed = 60 + (UpgradePoint[12] * 2);
        Ship_SpeedUpVelocity = 0.1f + (UpgradePoint[13] * 0.02f);
        Ship_DiveForce = 4.2f + (UpgradePoint[14] * 0.25f);
        Radar_Range = 400 + (UpgradePoint[15] * 35);

        Targeting_Range = 250 + (UpgradePoint[16] * 30);
        // Shrinks by 2 per level, e.g. level 5 gives 15.
        AirDefense_shootinterval = 25 - (UpgradePoint[17] * 2);
        AirDefense_Maxammo = 150 + (UpgradePoint[18] * 60);
        // Ammo starts each level filled to the maximum.
        AirDefense_ammo = AirDefense_Maxammo;
        AntiTorpedoAlive = 500 + (UpgradePoint[19] * 100);
        AntiTorpedoAmount = 15 + (UpgradePoint[20] * 3);
        // Detection range shrinks by 10 per level, e.g. level 4 gives 110.
        SilentMode_detectionrange = 150 - (UpgradePoint[21] * 10);
        SilentMode = false;
        SilentMode_Unloced = true;
        CollectableItemDetectorRange = 150 + (UpgradePoint[22] * 20);
        TargetingSensivity = 2.5f + (UpgradePoint[23] * 0.5f);
        // Both tech values are 0 with no upgrades, so tech points only build up once these slots
        // are raised.
        TechPointGeneration = 0 + (UpgradePoint[24] * 0.003f);
        StartingTechPoint = 0 + (UpgradePoint[25] * 1);
        HealthRegeneration = 0 + (UpgradePoint[26] * 15);
    }
    
    // HeaderInfo
    public virtual void HeaderInfo()
    {
        // The int cast truncates each eased step; this runs from OnGUI, which Unity may call
        // several times per frame.
        InfoBoxYPosTarget = (int)Mathf.Lerp(InfoBoxYPosTarget, InfoBoxYPos, Time.deltaTime * 2);
        GUI.DrawTexture(new Rect(Screen.width * .3f, InfoBoxYPosTarget, Screen.width * .4f, Screen.width * .2f), InfoBox_Background);
        if (InfoBox)
        {
            // Because OnGUI can run more than once per frame, the 3000-call limit is not a fixed
            // span of time.
            InfoBox_timer++;
        }
        if (InfoBox_timer > 3000 && InfoBox)
        {
            InfoBox_timer = 0;
            InfoBox = false;
            InfoBoxYPos = (int)(-(Screen.height * 0.55f));
        }
        // An invisible button covering the whole box closes it on a click.
        if (GUI.Button(new Rect(Screen.width * .3f, InfoBoxYPosTarget, Screen.width * .4f, Screen.width * .2f), ""))
        {
            InfoBox = false;
            InfoBoxYPos = (int)(-(Screen.height * 0.55f));
        }
        GUI.Label(new Rect(Screen.width * .32f, InfoBoxYPosTarget + (Screen.height * .01f), Screen.width * 0.36f, Screen.height * .1f), InfoBox_Header);
        GUI.Label(new Rect(Screen.width * .32f, InfoBoxYPosTarget + (Screen.height * .08f), Screen.width * .36f, Screen.height * .2f), InfoBox_Text);	
        
        // The goal is re-derived from InfoBox on each call, so setting InfoBox true anywhere
        // slides the box in.
        if (InfoBox)
        {
            InfoBoxYPos = 0;
        }else{
            InfoBoxYPos = (int)(-(Screen.height * 0.55f));
        }
        
        // Clears the texts once the goal is below half the screen height above the top, which
        // holds whenever the box is hidden.
        if(!(InfoBoxYPos >= -(Screen.height * 0.5f)))
        {
            InfoBox_Header = "";
            InfoBox_Text = "";
        }
    }
    
    // FechingOnlineMessages
    public virtual IEnumerator FechingOnlineMessages()
    {
        OnlineMessage_ShowEnabled = false;
        if(isonline)
        {
            // Room for 15 messages; records beyond that are ignored.
            OnlineMessage = new string[15];
            OnlineMessage_TimeToActivate = new string[15];
            OnlineMessage_Header = new string[15];
            OnlineMessage_Text = new string[15];
            string url = "http://games.example/android/gameassets/nfo.xml";
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                // Writing 0 keeps later sessions from trying the fetch again.
                isonline = false;
                PlayerPrefs.SetInt("177", 0);
            }
            if (www.isDone)
            {
                // The piece after the last '#' is skipped by the Length - 1 bound, so each record
                // must end with '#'.
                OnlineMessage = www.text.Split("#"[0]);
                for (int i = 0; i < (OnlineMessage.Length -1) && i < OnlineMessage_TimeToActivate.Length; i++) 
                {
                    // Field 0 is ignored; fields 1 to 3 are time, header and text, e.g.
                    // "x;01:30;Hi;Welcome#" fills slot 0 with time "01:30". Records with fewer
                    // than four fields leave their slot null, and null never matches the timer
                    // text.
                    var substrings = OnlineMessage[i].Split(";"[0]);
                    if (substrings.Length < 4) continue;
                    OnlineMessage_TimeToActivate[i] = substrings[1];
                    OnlineMessage_Header[i] = substrings[2];
                    OnlineMessage_Text[i] = substrings[3];
                }
                OnlineMessage_ShowEnabled = true;
            }
        }
    }
    
    // OnlineMessages
    public virtual void OnlineMessages()
    {
        if(OnlineMessage_ShowEnabled)
        {
            // Checks one slot per Update and wraps after the last, so each of the 15 slots is
            // checked every 15 frames; during a matching second the box is re-opened repeatedly.
            CheckTime++;
            if(CheckTime > (OnlineMessage_TimeToActivate.Length - 1))CheckTime = 0 ;

            if(TimerText == OnlineMessage_TimeToActivate[CheckTime])
            {
                InfoBox = true;
                InfoBox_Header = OnlineMessage_Header[CheckTime];
                InfoBox_Text = OnlineMessage_Text[CheckTime];
            }
        }
    }
    
    // AddTextureToObject
    public virtual IEnumerator AddTextureToObject(GameObject @object, string texture_name)
    {
        // Reads a file from the persistent data path through a file URL and assigns it to the
        // object's own material instance.
        string url = "file://" + Application.persistentDataPath + "/" + texture_name + "";
        WWW www1 = new WWW(url);
        yield return www1;
        @object.renderer.material.mainTexture = www1.texture;
    }
    



    // OnGUI
    public virtual void OnGUI()
    {
        // Skin 2 is used here; skin 1 only gets its font size set.
        GUI.skin = GUIcustomSkin2;
        GUI.depth = 0;	
        if(LevelIsUnderGenerate)
        {	
            GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), loadScreenInGame,ScaleMode.ScaleAndCrop);
        }
        else
        {
            if(LowQualitySettingsTooltipScreen)
            {
                // Tapping anywhere advances a page; after the last one the screen closes and "lqs"
                // goes up by one, e.g. 1 becomes 2, so once it reaches 3 the screen stops
                // appearing.
                GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), ToolTippTextures[ToolTippPage],ScaleMode.StretchToFill);
                if(GUI.Button (new Rect(0, 0, Screen.width, Screen.height),""))
                {
                    ToolTippPage = ToolTippPage +1;
                    if(ToolTippPage > (ToolTippTextures.Length - 1))
                    { 
                        LowQualitySettingsTooltipScreen = false;
                        PlayerPrefs.SetInt("lqs", PlayerPrefs.GetInt("lqs") + 1);
                    }
                }
            }
            // The info box is drawn whether or not the tooltip screen is showing.
            HeaderInfo();
        }
    }
    
    // LoadTextureBundleFormWeb
    public virtual IEnumerator LoadTextureBundleFormWeb()
    {
        // Callers can poll subprocess_done to know when this ends.
        subprocess_done = false;
        Sysinfo = "Download texture " + fechingUrl;
        WWW www = new WWW(fechingUrl);
        yield return www;
        Sysinfo = "Download: " + www.bytesDownloaded + " byte";
        FechedTexture = www.texture;
        Sysinfo = "Download: " + www.bytesDownloaded + " byte";
        // A completed download is re-encoded and saved under tex_name.
        if(www.isDone)
            SaveTextureToFile(FechedTexture, tex_name);
        else
            Sysinfo = "www.isDone " + www.isDone;
        // An error message overwrites the earlier status text.
        if(!string.IsNullOrEmpty(www.error)) Sysinfo = "Error: " + www.error;
        subprocess_done = true;
    }
    
    // SaveTextureToFile
    public virtual void SaveTextureToFile(Texture2D texture, object fileName)
    {
        // Re-encodes the texture as JPG; FileMode.Create overwrites an existing file, and fileName
        // is turned into text by concatenation.
        var bytes = texture.EncodeToJPG();
        var file = File.Open(Application.persistentDataPath + "/" + fileName, FileMode.Create);
        Sysinfo = "Download done saved to " + Application.persistentDataPath;
        
        var binary = new BinaryWriter(file);
        binary.Write(bytes);
        file.Close();
    }
    
    // FPS
    public virtual void FPS()
    {
        timeleft -= Time.deltaTime;
        // Sums timeScale/deltaTime each frame and averages it per interval, e.g. 30 frames of 1/60
        // s at time scale 1 give 1800 / 30 = 60.
        accum += (Time.timeScale / Time.deltaTime);
        ++frames;
        if (timeleft <= 0.0f)
        {
            fps = (accum / frames);
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
    
    // FPSStatistic
    public virtual void FPSStatistic()
    {
        // Takes one fps sample every 151 Update calls; after 26 samples it saves their mean and
        // starts a new batch.
        sampleintervall++;
        if(sampleintervall > 150)
        {	
            sampleintervall = 0;
            sampleCount++;
            fpsaccum = fpsaccum + fps;
            avergaeFps = fpsaccum / sampleCount;
            if(sampleCount > 25)
            {
                PlayerPrefs.SetFloat("FPSStatistic",avergaeFps);
                sampleCount = 0;
                fpsaccum = 0;
            }
        }	
    }



    // ListAllMaterial
    public virtual void ListAllMaterial()
    {	
        // Rebuilds the table from assets.xml, where each value is text to find in a material name
        // and its key is the file to load.
        Load("assets.xml");
        print("----------ListAllMaterial()----------");
        GameObject[] allObjects = (GameObject[])FindObjectsOfType(typeof(GameObject));
        foreach(GameObject go in allObjects)
        {		
            if ((Renderer)go.GetComponent(typeof(Renderer)))
            {	
                for (int i = 0; i < values.length; i++)
                {
                    string _objectname = go.renderer.material.name;
                    string _filename = ((string)values[i]).ToString();									
                    // A material matching several values starts several loads, and the last one to
                    // finish sets the texture.
                    if (_objectname.Contains(_filename))
                    {
                        print("CHANGE " + go.renderer.material.name);
                        StartCoroutine(AddTextureToMaterial(go.renderer.material, ((string)keys[i]).ToString()));
                    }
                }
            }
        }
        print("----------ListAllMaterial() end-------");
    }
    
    // AddTextureToMaterial
    public virtual IEnumerator AddTextureToMaterial(Material mat, string fileName)
    {
        // Loads the file from the persistent data path as a texture for the given material.
        string url = "file:///" + Application.persistentDataPath + "/" + fileName;
        WWW www = new WWW(url);
        yield return www;
        mat.mainTexture = www.texture;
        Destroy(www.texture);
    }
    
    // Set
    public virtual void Set(string key, string val)
    {
        // Linear search: an existing key gets its value replaced, otherwise the pair is appended,
        // so with duplicate lines the later one wins.
        int _i = 0;
        while (_i < keys.length)
        {
            if (object.Equals(keys[_i], key))
            {
                values[_i] = val;
                return;
            }
            _i = _i + 1;
        }
        keys.push(key);
        values.push(val);
    }
    
    // Load
    public virtual void Load(string fileName)
    {
        // The table is cleared first, so a failed read leaves it empty or holding only the lines
        // read before the failure.
        keys = new UnityScript.Lang.Array();
        values = new UnityScript.Lang.Array();
        string _str = "-";
        int _split;
        try
        {
            _split = 0;
            StreamReader sr = new StreamReader(Application.persistentDataPath + "/" + fileName);
            _str = sr.ReadLine();
            while (_str != null)
            {
                // Splits at the first '=': "a=b=c" gives key "a" and value "b=c"; lines with no
                // '=' or starting with '=' are skipped.
                _split = _str.IndexOf("=");
                if (_split > 0)
                {
                    Set(_str.Substring(0, _split), _str.Substring(_split + 1));
                }
                _str = sr.ReadLine();
            }
            sr.Close();
            Sysinfo = "Database.Loaded " + Application.dataPath + "/" + fileName;
        }
        catch (Exception)
        {
            Sysinfo = "Database.Load failed: " + Application.dataPath + "/" + fileName;
        }
    }
}
