/*
 * Drives a Unity main menu drawn with the immediate-mode GUI and prepares the player's saved
 * settings. Awake checks free memory, turns on the loading screen and starts a connectivity
 * request. Start fills first-run PlayerPrefs defaults, waits four seconds, sets screen values and
 * clears loading. OnGUI then switches on the static MAinMenuGUIState: 0 draws the main buttons, 1
 * the skirmish setup, 2 loads the ship upgrade scene and 4 quits. It also holds a key/value store
 * in two parallel arrays, file writers, FPS sampling and coroutines that send a device report to a
 * web server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityScript.Lang;
 	[System.Serializable]
	public class MainMenu : MonoBehaviour {
	
	private int BundleCode = 0;
	/// <summary>
	/// Compared with LatestBundleCodeOnline in BundleVertsionCheck; a larger online value sets
	/// UpdateAvaiable.
	/// </summary>
	public int BundleCode_SETUPMANUAL = 0;
	public int LatestBundleCodeOnline = 0;
	
	
	public bool UpdateAvaiable=false;
	public bool FechingEnabled=true;
	
	public float buttonsize=0.0f;
	
	public string ptime;
	
	public int soundOn = 0;
	
	public bool UpgradePointAvaiable=false;
	
	public bool EnoughVideoMemory;
	public Texture VideoMemoryWarning = null;
	
	public GUISkin GUIcustomSkin = null;
	
	public Vector2 screen;
	/// <summary>
	/// Static, so every instance shares the menu state and the value outlives a scene load.
	/// </summary>
	[System.NonSerialized]
	public static int MAinMenuGUIState = 0;
	
	public float xb = 0.0f;
	public string menutext_XML = "http://tortezo.example/android/gameassets/menutext.xml";
	
	public string Menu_MainText = "";
	public Texture SkirmishSetup_Start_ = null;
	public Texture SkirmishSetup_Back_ = null;
	
	public int EnemyCount = 0;
	public int Resources_Amiunt = 0;
	
	public int Difficulty = 0;
	
	public Texture SkirmishBackground = null;
	public Texture SkirmishBackground_Warning = null;
	
	public Texture[] LevelButton = null;
	public int MapDensity = 0;
	
	/// <summary>
	/// Static and shared with OnGUI; while true, OnGUI draws only the loading texture.
	/// </summary>
	[System.NonSerialized]
	public static bool loading;
	public Texture loadingScreen = null;
	public Texture mainmenuscreen = null;
	public Texture[] MENU_BT = null;
	
	public Texture MENU_UPDATE_AVAIABLE = null;
	public AudioClip ButtonSound = null;
	
	
	private int newsYLerp = 0;
	
	private int newsY_timer = 0;
	public float Bx = 0.0f;
	public string fechingUrl = "http://tortezo.example/android/gameassets/";
	public string assetsXML = "http://tortezo.example/android/gameassets/assets.xml";
	public string xmlData = "";
	
	public  bool InternetConnection = false;
	
	public string Sysinfo = "";
	
	public bool SystemMenu = false;
	public float bsize;
	public string tex_name = "";
	public Texture2D FechedTexture = null;
	
	public bool subprocess_done = false;
	
	public float totalbytes = 0.0f;
	
	/// <summary>
	/// keys and values are parallel: the value for keys[i] is always at values[i], and Set, Remove
	/// and Save rely on that pairing.
	/// </summary>
	public Array keys = new Array();
	public Array values = new Array();
	
	public float updateInterval = 0.5f;
	private float accum   = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	public float fps = 0.0f;
	public int sampleintervall = 0;	
	
	public int sampleCount = 0;	
	public float fpsaccum = 0.0f;	
	public float avergaeFps = 0.0f;		
	
	    
	 public virtual void Awake()
    {
        // systemMemorySize is reported in megabytes, so any device above 50 MB passes; otherwise
        // OnGUI overlays VideoMemoryWarning.
        if (SystemInfo.systemMemorySize > 50)
            EnoughVideoMemory = true;
        else
            EnoughVideoMemory = false;
        
        loading = true;
        // Awake runs before Start assigns ptime, so this request's URL gets no "?p=" suffix.
        StartCoroutine(IsInternetConnection());
    }
        
    

    public virtual IEnumerator Start()
    {
        // user_ID is written only by FirstTimeDatabaseCreate, so the defaults are created once,
        // until PlayerPrefs is cleared.
        if (!PlayerPrefs.HasKey("user_ID"))
            FirstTimeDatabaseCreate();
        if (PlayerPrefs.HasKey("sound"))
            soundOn = PlayerPrefs.GetInt("sound");
        else
        {
            PlayerPrefs.SetInt("sound", 1);
            soundOn = 1;
        }

        yield return new WaitForSeconds(4);
        // Random.Range with int bounds excludes the upper bound, giving six digits from 111111 to
        // 999998, e.g. "?p=452318", appended to later request URLs.
        ptime = "?p=" + Random.Range(111111, 999999);
        Application.targetFrameRate = 60;
        if (PlayerPrefs.GetInt("upgradepoint") > 0)
            UpgradePointAvaiable = true;
        else
            UpgradePointAvaiable = false;

        screen.x = Screen.width;
        screen.y = Screen.height;

        subprocess_done = true;
        Difficulty = 3;
        MapDensity = 3;
        MAinMenuGUIState = 0;

        // Scales text with screen width, e.g. 1100 px wide gives a 20 pt font.
        GUIcustomSkin.label.fontSize = Screen.width / 55;
        GUIcustomSkin.button.fontSize = Screen.width / 55;

        newsYLerp = -Screen.height;

        // Cleared last, so the menu only appears once every value above is set.
        loading = false;


    }


    public virtual void Update()
    {

    }
    
    
   
	public virtual void OnGUI () {
		GUI.skin = GUIcustomSkin;
		Bx = 0.28f;
		xb = 0.64f;
		// Button side in pixels, e.g. 720 px tall gives 201.6.
		buttonsize = Screen.height*Bx;		
		if(loading)
		{
			LoadingScreen();
		}
		else
		{
			if(MAinMenuGUIState==0)
				MainMenuGUI2();
			if(MAinMenuGUIState==1)
				SkirmishSetup();
			if(MAinMenuGUIState==4)
			{
				Application.Quit();
				// Reset so the quit branch is not taken again on the next OnGUI call when quitting
				// is ignored.
				MAinMenuGUIState = 0;
			}
			if(MAinMenuGUIState==2)
			{
				// Reset before the scene load so the menu opens on its main screen when it is
				// loaded again.
				MAinMenuGUIState = 0;
				loading = true;
				Application.LoadLevel("ShipUpgrade");
			}
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height),mainmenuscreen, ScaleMode.StretchToFill);		
		}
	}
	
	 public virtual IEnumerator ReadMenuText()
    {
        Menu_MainText = string.Empty;
        WWW www = new WWW(menutext_XML);
        yield return www;
        if (www.isDone)
        {
            Menu_MainText = www.text;
            // A body containing "<", such as markup or an HTML error page, is discarded rather
            // than shown.
            if (Menu_MainText.Contains("<"))
                Menu_MainText = string.Empty;
        }
        else
            Menu_MainText = string.Empty;
    }
	
	public virtual void SkirmishSetup () {
		Rect sp = new Rect(Screen.width*0.2f,Screen.height*0.1f,buttonsize,buttonsize);
		
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), SkirmishBackground);
		// Either value above 6 adds the warning overlay to the background.
		if(MapDensity>6 ||Difficulty>6)
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), SkirmishBackground_Warning);
		// LevelButton is indexed by MapDensity and Difficulty, which range 0 to 10, so it needs
		// eleven textures.
		if(GUI.Button(new Rect(Screen.width*0.05f,Screen.height*0.4f,Screen.height*0.19f, Screen.height*0.19f), LevelButton[MapDensity]))
		{
			MapDensity++;
			if(soundOn!=0 &&ButtonSound!=null)
				if(soundOn!=0)
					audio.PlayOneShot(ButtonSound);
			// Wraps after 10, e.g. 10 becomes 11 here and then 0.
			if(MapDensity>10)
				MapDensity = 0;
		}
		
		if(GUI.Button(new Rect(Screen.width*0.3f,Screen.height*0.4f,Screen.height*0.19f, Screen.height*0.19f), LevelButton[Difficulty]))
		{
			Difficulty++;
			if(Difficulty>10)
				Difficulty =0;
			if(soundOn!=0 &&ButtonSound!=null)
					audio.PlayOneShot(ButtonSound);
		}
		
		Rect startRect = new Rect(Screen.width*xb,Screen.height*0.6f,Screen.width*Bx, Screen.height*0.11f);
		Rect backRect = new Rect(Screen.width*xb,Screen.height*0.8f,Screen.width*Bx, Screen.height*0.11f);
		GUI.DrawTexture(startRect, MENU_BT[6]);
		GUI.DrawTexture(backRect, MENU_BT[5]);
		// A button with an empty label over the texture's rect makes the drawn image clickable.
		if(GUI.Button(new Rect(startRect),string.Empty))
			//Start
		{
			if(soundOn!=0 &&ButtonSound!=null)
				audio.PlayOneShot(ButtonSound);
			loading = true;
			// Stored so the Submarine scene can read the chosen settings after the load.
			PlayerPrefs.SetInt("level_density",MapDensity);
			PlayerPrefs.SetInt("level_difficulty",Difficulty);
			Application.LoadLevel("Submarine");
		}
		if(GUI.Button(new Rect(backRect),string.Empty))
			//Back
		{
			MAinMenuGUIState = 0;
			if(soundOn!=0 &&ButtonSound!=null)
					audio.PlayOneShot(ButtonSound);
		}
		
	}
	
	public virtual void LoadingScreen () {
			GUIStyle labelStyle = new GUIStyle(GUI.skin.GetStyle("label"));
			labelStyle.fontSize= 16;
			
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), loadingScreen, ScaleMode.ScaleToFit);
	}
	
    public virtual void MainMenuGUI2()
    {
			if(!EnoughVideoMemory)
				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height),VideoMemoryWarning, ScaleMode.StretchToFill);			

			// Four buttons, top at 0.03h + 0.15h·i: i=1 gives 0.18h and i=4 gives 0.63h, each 0.1h
			// tall.
			for(int i=1;i<5;i=i+1)
			{
				 Rect buttonRect=new Rect(Screen.width *xb, Screen.height *0.03f+Screen.height *0.15f*i, Screen.width *Bx, Screen.height *0.1f);
				 // With an upgrade point available, the second button uses MENU_BT[7], so MENU_BT
				 // needs at least eight entries.
				 if(i==2 && UpgradePointAvaiable)
					GUI.DrawTexture(buttonRect,MENU_BT[7]);
				else
					GUI.DrawTexture(buttonRect,MENU_BT[i-1]);
				    
				 if(GUI.Button(buttonRect,string.Empty))
				 {
					// The clicked index becomes the new state, acted on by OnGUI on its next call.
					MAinMenuGUIState = i;
					if(soundOn!=0 && ButtonSound!=null)
						audio.PlayOneShot(ButtonSound);
				 }
			}
    }
	
	public virtual  IEnumerator IsInternetConnection()
    {
        string internettest = "http://tortezo.example/android/gameassets/onlinesettings.xml" + ptime;
        WWW xml = new WWW(internettest);
        yield return xml;
        // Success needs a finished request, a non-empty body and no error.
        if (xml.isDone && xml.text != string.Empty && xml.error == null)
        {
            InternetConnection = true;
            PlayerPrefs.SetInt("177", 1);
            // Splits on '#', e.g. "a#b#c" stores settings_0="a", settings_1="b", settings_2="c".
            string[] strings = xml.text.Split("#"[0]);
            for (int i = 0;i < strings.Length; i++)
                PlayerPrefs.SetString("settings_" + i, strings[i]);
        }

        // An empty body with no error changes neither InternetConnection nor key "177".
        if (!string.IsNullOrEmpty(xml.error))
        {
            InternetConnection = false;
            PlayerPrefs.SetInt("177", 0);
        }
    }
	
	public virtual IEnumerator BundleVertsionCheck()
    {
        BundleCode = BundleCode_SETUPMANUAL;
        string internettest = "http://tortezo.example/android/gameassets/bundlecode.xml" + ptime;
        WWW xml = new WWW(internettest);
        yield return xml;
        if (xml.isDone && xml.text != string.Empty)
        {
            // int.Parse throws on a body that is not a whole number, ending the coroutine without
            // setting UpdateAvaiable.
            LatestBundleCodeOnline = int.Parse(xml.text);
            if (LatestBundleCodeOnline > BundleCode)
                UpdateAvaiable = true;
            else
                UpdateAvaiable = false;
        }
    }
	
	//System
	
	public virtual void SaveDataToFile(byte[] data,object fileName)
	{
		// fileName is used as a key for Get, and the stored value becomes the file name.
		FileStream file = File.Open(Application.persistentDataPath + "/" + Get((string)fileName),FileMode.Create);
		BinaryWriter write = new BinaryWriter(file);
		write.Write(data);
		write.Flush();
		file.Close();
	}
	
	public virtual void SaveTextToFile(string text,object fileName)
	{
		StreamWriter writer = new StreamWriter(Application.persistentDataPath + "/" + fileName);
		writer.WriteLine(text);
		writer.Close();
	}
	
	public virtual string Get(string key)
	{
		// Linear search; the first matching key wins, and a missing key returns an empty string.
		for(int i = 0; i < keys.length; i++)
		{
			if(object.Equals(keys[i], key))
			{
				return (string)values[i];
			}
		}
		return "";
	}
	
	public virtual void  Set(string key,string val)
	{
		for(int i = 0; i < keys.length; i++)
		{
			if(object.Equals(keys[i], key))
			{
				values[i] = val;
				return;
			}
		}
		// Appends to both arrays together so their indices stay paired.
		keys.push(key);
		values.push(val);
	}
	
	public virtual  void Remove(string key)
	{
		for(int i = 0; i < keys.length; i++)
		{
			if(object.Equals(keys[i], key))
			{
				// Removes from both arrays at the same index to keep the pairing.
				keys.RemoveAt(i);
				values.RemoveAt(i);
				break;
			}
		}
	}
	
	public virtual  void Save(string fileName)
	{
		// Writes one "key=value" line per pair, in insertion order.
		StreamWriter writer = new StreamWriter(Application.dataPath + "/" + fileName);
		for(int i = 0; i < keys.length; i++)
		{
			writer.WriteLine(keys[i] + "=" + values[i]);
		}
		writer.Close();
	}
	
	
	public virtual void WriteFakeassetFile(){
		StreamWriter writer = new StreamWriter(Application.dataPath + "/fake_asset.xml");
		for(int i = 0; i < 200; i++)
		{
			// Pads the number to four digits: 7 gives "c0007.jpg=c7", 42 gives "c0042.jpg=c42",
			// 150 gives "c0150.jpg=c150".
			if(i<10)
				writer.WriteLine("c000" + i + ".jpg=c" + i);
			else if(i<100)
				writer.WriteLine("c00" + i + ".jpg=c" + i);
			else
				writer.WriteLine("c0" + i + ".jpg=c" + i);
		}
		writer.Close();
	}
	
	//FPS 
	 public virtual void FPS()
    {
		timeleft -= Time.deltaTime;
		// Adds the instantaneous frame rate, e.g. a 0.02 s frame at timeScale 1 adds 50.
		accum += (Time.timeScale/Time.deltaTime);
		++frames;
		// timeleft starts at 0, so the first call already publishes a one-frame value; after that
		// fps is the mean over each updateInterval.
		if(!(timeleft>0))
		{
			fps = accum/frames;
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
    }

    public virtual void FirstTimeDatabaseCreate()
    {
        PlayerPrefs.SetInt("Version", 1);
        // Player Config - opsiyonel 
        PlayerPrefs.SetInt("MoveSensivity", 4);
        PlayerPrefs.SetInt("HighGraphicQuality", 2);
        PlayerPrefs.SetFloat("cash", 5000);// baslangic tutari
        PlayerPrefs.SetInt("ViewDistance", 7);
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.SetInt("upgradepoint", 5);
        PlayerPrefs.SetInt("total_upgrade_points", 5);
        // Day of year followed by five random digits from 0 to 8, e.g. day 45 with 3,0,8,1,2 gives
        // "4530812".
        string userdecimals = string.Empty + System.DateTime.Now.DayOfYear + UnityEngine.Random.Range(0, 9) + UnityEngine.Random.Range(0, 9) + UnityEngine.Random.Range(0, 9) + UnityEngine.Random.Range(0, 9) + UnityEngine.Random.Range(0, 9);
        PlayerPrefs.SetString("user_ID", userdecimals.ToString());
        PlayerPrefs.SetInt("user_missiondone", 0);
        PlayerPrefs.SetInt("user_died", 0);
        PlayerPrefs.SetInt("user_level", 0);
        PlayerPrefs.SetInt("lqs", 0);
        for (int i = 0;i < 50; i++)
            PlayerPrefs.SetInt(i.ToString(), 0);
        PlayerPrefs.SetInt("user_rank", 0);
        PlayerPrefs.SetInt("user_kills", 0);
        PlayerPrefs.SetInt("MoveSensivity", 5);
        PlayerPrefs.SetFloat("FPSStatistic", 40);

        string deviceReport = SystemInfo.deviceModel+" ["+SystemInfo.processorType+" "+SystemInfo.processorCount+" core] ["+ Screen.width.ToString()+"x"+ Screen.height.ToString()+"]\n["+ SystemInfo.graphicsDeviceName+" Vendor:"+ SystemInfo.graphicsDeviceVendor+" ShaderLevel:"+ SystemInfo.graphicsShaderLevel+" maxTextureSize:" + SystemInfo.maxTextureSize + "]\n["+ SystemInfo.graphicsMemorySize + "MB|" + SystemInfo.systemMemorySize + "MB] ["+ Application.systemLanguage + "]";
        // Started after user_ID is saved, because the coroutine reads it back from PlayerPrefs to
        // name its file.
        StartCoroutine(Post_IndividualUserAcitivy(deviceReport));// arka plan islemi

        // Names the entry by year and day of year, e.g. "2_45.xml" style as Year + "_" + DayOfYear
        // + ".xml".
        string file_name = string.Empty + System.DateTime.Now.Year + "_" + System.DateTime.Now.DayOfYear + ".xml";
        string s2 = userdecimals  + " [" + SystemInfo.deviceModel+"] [" + Screen.width.ToString()+"x"+ Screen.height.ToString()+ "] [" + SystemInfo.graphicsMemorySize + "MB|" + SystemInfo.systemMemorySize + "MB]_[" + Application.systemLanguage+"]";
        StartCoroutine(PostRegistration(file_name, s2));// arka plan islemi
    }

    public virtual IEnumerator PostRegistration(string s1, string s2)
    {
        string PHP_File_Link = "http://tortezo.example/android/gameassets/users/write.php";
        // Both values are URL-escaped and sent as query parameters s1 and s2 of a GET request.
        string postURL = PHP_File_Link + "?" + "&s1=" + WWW.EscapeURL(s1) + "&s2=" + WWW.EscapeURL(s2);
        WWW www = new WWW(postURL);
        yield return www;
        new WaitForSeconds(50);
    }

    public virtual IEnumerator Post_IndividualUserAcitivy(string s2)// backgroundworker benzeri arkada calisir
    {
        // Names the file after this install's user_ID, e.g. "ID4530812.xml".
        string IDFile = "ID" + PlayerPrefs.GetString("user_ID") + ".xml";
        string PHP_File_Link = "http://tortezo.example/android/gameassets/unique/write.php";
        string postURL = PHP_File_Link + "?" + "&s1=" + WWW.EscapeURL(IDFile) + "&s2=" + WWW.EscapeURL(s2);
        WWW www = new WWW(postURL);
        yield return www;
        new WaitForSeconds(50);
    }

    public virtual void FPSStatistic()
    {
        sampleintervall++;
        // A sample is taken on every 108th call, adding the current fps.
        if (sampleintervall > 107)
        {
            sampleintervall = 0;
            sampleCount++;
            fpsaccum += fps;
            avergaeFps = fpsaccum / sampleCount;
            // On the fourth sample the mean of four readings is saved to PlayerPrefs and both
            // accumulators restart.
            if (sampleCount > 3)
            {
                PlayerPrefs.SetFloat("FPSStatistic", avergaeFps);
                sampleCount = 0;
                fpsaccum = 0;
            }
        }
    }
}
