/*
 * Builds a random map description once in Awake, then spawns or destroys scene objects around the
 * ship so that only nearby pieces exist. Parallel arrays hold each island piece's prefab index,
 * position, yaw and scale, and each structure's prefab index, position and yaw. Cloner and
 * StructureCloner read these arrays back, so a piece that is destroyed and re-created reappears
 * with the same layout. Update spreads these passes over a frame counter. Other passes toggle
 * enemy and cargo visibility by distance, recolour the island material for the strategy camera,
 * and report counts and flags through static fields on NodeSystem and RadarSystem.
 */
using UnityEngine;

[System.Serializable]
public class LevelGenerator : MonoBehaviour {

	public GameObject[] LevelSet01;
	public GameObject[] StructureSet01;
	public GameObject GenerateCenterIsthis;

	public bool Enabled;

	public int LevelEnemyOutpost;
	public int LevelComponentAmount;
	public int StructureAmount;

	/// <summary>
	/// Static, so it is shared by every LevelGenerator. Cloner and StructureCloner compare the
	/// ship's distance against it, and this class never assigns it.
	/// </summary>
	[System.NonSerialized]public static int CloningDistanceTreshold;
	public int Object_GenerateRange;
	public float Object_MaxScale;
	public int Object_TargetDepht_Y;

	public GameObject StrategyCamera;
	public Material IslandMaterial;
	public GameObject ShipBodyPosition;

	public GameObject Object_Empty;

	public Vector3 center;



	//object properties
	public int[]Object_ID; //number
	/// <summary>
	/// Object_ID, Object_Positions, Object_RotationY, Object_Scale and Object_Clones are parallel
	/// arrays sized in Awake to LevelComponentAmount. One index describes one island piece, and its
	/// clone slot is null while the piece is not spawned.
	/// </summary>
	public Vector3[]Object_Positions; //position
	public int[]Object_RotationY; //rotation
	public float[]Object_Scale; //scale
	public GameObject[]Object_Clones; //component
	/// <summary>
	/// Sized from the inspector value LevelEnemyOutpost, not from LevelComponentAmount.
	/// </summary>
	[System.NonSerialized]public static int[]Object_LevelComponentIsAlive; //Is alive
	public int level_density;

	//structre properties
	public int[]Structure_ID; //number
	/// <summary>
	/// Static, and parallel to Structure_ID, Structure_RotationY and Structure_Clones, which are
	/// all sized to StructureAmount.
	/// </summary>
	[System.NonSerialized]public static Vector3[]Structure_Positions; //position
	public int[]Structure_RotationY; //rotation
	public GameObject[]Structure_Clones; //component

	public bool STCheck;

	//private values
	float Clone_distance;
	public bool StrategyModeActivated; //bool
	public GameObject[] enemy_uboat;
	public GameObject[] enemy_apache;
	public GameObject CurrentCamera;
	public GameObject TransformHelper;
	public string info;

	/// <summary>
	/// Frame counter that Update uses to run the heavier passes on different frames.
	/// </summary>
	private int ClonerTimer;
	private GameObject PrefabSuborder;





	void Awake () {

		//ilosc obiektow na mapie
		level_density = PlayerPrefs.GetInt("level_density");
		// Array sizes follow the saved density: a level_density of 2 gives 300 + 70 = 370 island
		// pieces and, below, 8 + 2 = 10 structures.
		LevelComponentAmount = 300 + (level_density*35);

		PrefabSuborder =  GameObject.Find("_PrefabsToInstance");
		this.center = new Vector3(0, 0, 0);
		this.Object_ID = new int[LevelComponentAmount];
		this.Object_Positions = new Vector3[LevelComponentAmount];
		this.Object_RotationY = new int[LevelComponentAmount];
		this.Object_Scale = new float[LevelComponentAmount];
		this.Object_Clones = new GameObject[LevelComponentAmount];
		Object_LevelComponentIsAlive = new int[this.LevelEnemyOutpost];

		//ilosc strutur na mapie
		this.StructureAmount = 8 + level_density;
		this.Structure_ID = new int[this.StructureAmount];
		Structure_Positions = new Vector3[this.StructureAmount];
		this.Structure_RotationY = new int[this.StructureAmount];
		this.Structure_Clones = new GameObject[this.StructureAmount];

		// Both generators write into the arrays allocated above, so they must run after those
		// allocations. They only record data; nothing is instantiated until the cloners run.
		LevelInitializing_DatabaseGenerator();
		LevelInitializing_StructureGenerator();
	}

	void Start() {

		// Enemy lists are captured once here. EnemyActivator reuses them and refreshes only the
		// uboat list, and only when HighGraphicQuality is 0.
		this.enemy_uboat = GameObject.FindGameObjectsWithTag("uboat");
		this.enemy_apache = GameObject.FindGameObjectsWithTag("airobj");
	}

	public virtual bool CheckLevelComponentDistance (int distance, Vector3 newpos){

		bool result;
		result=true;

		// Returns false as soon as any stored piece lies closer than distance to newpos, and true
		// otherwise.
		for (int i = 0; i < Object_Positions.Length-1; i++) {
			if (Vector3.Distance(Object_Positions[i], newpos) < distance) {result = false; break;}
		}
	return result;
	}

	/// <summary>
	/// Same test as CheckLevelComponentDistance, run against the same island positions.
	/// </summary>
	public virtual bool CheckLevelComponentDistanceResupply (int distance, Vector3 newpos){
		
		bool result;
		result=true;
		
		for (int i = 0; i < Object_Positions.Length-1; i++) {
			if (Vector3.Distance(Object_Positions[i], newpos) < distance) {result = false; break;}
		}
		return result;
	}

	//wygenerowanie listy obiektow
	public virtual void LevelInitializing_DatabaseGenerator () {

		for (int i3 = 0; i3 < LevelComponentAmount-1; i3++) {

			int id1 = Random.Range(0, LevelSet01.Length);
			// The z coordinate is offset by center.y, and y is fixed at Object_TargetDepht_Y, so
			// all pieces lie on one plane. The loop below rerolls any point closer than 180 units
			// to the origin, which keeps that radius empty.
			Vector3 coord = new Vector3(center.x + Random.Range(this.Object_GenerateRange, -this.Object_GenerateRange), this.Object_TargetDepht_Y, center.y + Random.Range(this.Object_GenerateRange, -this.Object_GenerateRange));



			while (Mathf.Abs(Vector3.Distance(coord, new Vector3 (0,0,0))) < 180) coord = new Vector3(center.x + Random.Range(Object_GenerateRange, -Object_GenerateRange), this.Object_TargetDepht_Y, center.y + Random.Range(Object_GenerateRange, -Object_GenerateRange));

			float scale;

			// Scale is random between 0.3 and Object_MaxScale. A maximum of zero or less turns
			// scaling off and uses 1.
			if (this.Object_MaxScale > 0) scale = Random.Range(0.3f, this.Object_MaxScale); else scale=1;

			Object_ID[i3] = id1;
			Object_Positions[i3] = coord;
			Object_RotationY[i3] = Random.Range(0, 360);
			Object_Scale[i3] = scale;

			// Null marks the piece as not spawned, and Cloner instantiates it on demand.
			Object_Clones[i3] = null;


		}
			
		}
	
	//wygenerowanie listy strutur
	public virtual void LevelInitializing_StructureGenerator () {

		int range=3000;
		
		// Unlike island pieces, structures ignore center and Object_GenerateRange and carry no
		// scale.
		for (int i3 = 0; i3 < StructureAmount-1; i3++) {
			
			int id1 = Random.Range(0, StructureSet01.Length);
			// Structures spread over ±3000 at height 3.39, a rerolled point too.
			Vector3 coord = new Vector3(Random.Range(range, -range), 3.39f, Random.Range(range, -range));
			
			while (Mathf.Abs(Vector3.Distance(coord, new Vector3 (0,0,0))) < 180) coord = new Vector3(Random.Range(range, -range), 3.39f, Random.Range(range, -range));
			
			Structure_ID[i3] = id1;
			Structure_Positions[i3] = coord;
			Structure_RotationY[i3] = Random.Range(0, 360);

			Structure_Clones[i3] = null;}
		
		
		
		
		
	}

	public virtual void StrategyMode() {

		// This runs every frame: the islands turn black when the strategy camera becomes main and
		// white again once it is not.
		if ((Camera.main.gameObject == StrategyCamera) && !(StrategyModeActivated)) {
			StrategyModeActivated = true;
			// Black is set only on the frame of the switch, while the else branch rewrites white
			// on every frame outside strategy mode.
			IslandMaterial.SetColor("_Color", Color.black);
		} else if (Camera.main.gameObject != StrategyCamera) {
			StrategyModeActivated = false;
			IslandMaterial.SetColor("_Color", Color.white);
		}

	}


	//dynamiczne zarzadzanie obiektami
	public virtual void Cloner () {

		// A piece is instantiated while the ship is within CloningDistanceTreshold and destroyed
		// once it is outside, so clones exist only around the ship.
		for (int i3 = 0; i3 < Object_Positions.Length-1; i3++) {

			Clone_distance = Vector3.Distance(ShipBodyPosition.transform.position, Object_Positions[i3]); 

			//komponenty
		if (Clone_distance < CloningDistanceTreshold) {

			if (Object_Clones[i3] == null) {


			Object_Clones[i3] = Instantiate(LevelSet01[Object_ID[i3]], Object_Positions[i3], Quaternion.identity) as GameObject;
				// The stored yaw is added to the prefab's own rotation rather than replacing it.
				// For example, a prefab at 0,90,0 with a stored yaw of 45 ends at 0,135,0.
				Object_Clones[i3].transform.eulerAngles = Object_Clones[i3].transform.rotation.eulerAngles + new Vector3(0, Object_RotationY[i3], 0);
				Object_Clones[i3].transform.localScale = new Vector3(Object_Scale[i3], Object_Scale[i3], Object_Scale[i3]);

				Object_Clones[i3].renderer.enabled=true;
				// GetCurrentDrawCalls counts objects with this tag.
				Object_Clones[i3].tag="combine";
				Object_Clones[i3].SetActive(true);
				Object_Clones[i3].AddComponent("OnBecameVisible_Swicher");

			}

	} else {

				// The clone is deactivated, destroyed and its slot nulled, so the next in-range
				// pass builds a fresh clone from the stored data.
				if (Object_Clones[i3] != null) {Object_Clones[i3].SetActive(false); Destroy(Object_Clones[i3]); Object_Clones[i3] = null;}

	}


		}

}

	//dynamiczne zarzadzanie strukturami
	public virtual void StructureCloner () {
		
		// Same spawn and destroy rule as Cloner, applied to structures, with no scale, tag or
		// added component.
		for (int i3 = 0; i3 < Structure_Positions.Length-1; i3++) {
			
			Clone_distance = Vector3.Distance(ShipBodyPosition.transform.position, Structure_Positions[i3]); 
			
			//struktury
			if (Clone_distance < CloningDistanceTreshold) {
				
				if (Structure_Clones[i3] == null) {
					
					
					Structure_Clones[i3] = Instantiate(StructureSet01[Structure_ID[i3]], Structure_Positions[i3], Quaternion.identity) as GameObject;
					Structure_Clones[i3].transform.eulerAngles = Structure_Clones[i3].transform.rotation.eulerAngles + new Vector3(0, Structure_RotationY[i3], 0);
					Structure_Clones[i3].SetActive(true);}
				
				
				
			} else {
				
				if (Structure_Clones[i3] != null) {Structure_Clones[i3].SetActive(false); Destroy(Structure_Clones[i3]); Structure_Clones[i3] = null;}
				
			}
			
			
		}
		
	}
	

	//cargo tarczownik
	public virtual void CargoSwicher () {
		
		GameObject[] cargo1 = GameObject.FindGameObjectsWithTag("cargo"); 
		bool check = false;
		float calc = 0f;

		// Reset before the scan so the flag reflects only this pass.
		NodeSystem.CargoInRange=false;
		
		// With no cargo found, the loop does nothing and CargoInRange ends false.
		for (int i = 0; i < cargo1.Length; i++) {

			calc = Vector3.Distance(ShipBodyPosition.transform.position, cargo1[i].transform.position);
			
			// Items without a Renderer are skipped entirely: they are neither shown nor counted
			// toward the flag.
			if (cargo1[i].GetComponent(typeof(Renderer)) != null) {
				//cargo in range off camera

				if ( calc < NodeSystem.CollectableItemDetectorRange) {
				check=true;

				// A cargo item inside CollectableItemDetectorRange is made visible and sets the
				// flag, and one outside the range is hidden.
				if (cargo1[i].renderer.enabled == false) cargo1[i].renderer.enabled = true; } else {

				if (cargo1[i].renderer.enabled) cargo1[i].renderer.enabled = false; }}
			
			}

		NodeSystem.CargoInRange=check;
		
		}
	

	public virtual void EnemyActivator() {

		float dist = 0;
		int i=0;

		// With HighGraphicQuality at 0 the uboat list is rebuilt on each pass. Otherwise the list
		// from Start is kept, and its destroyed entries are set to null.
		if (NodeSystem.HighGraphicQuality == 0) enemy_uboat = GameObject.FindGameObjectsWithTag("uboat");

		for (i = 0; i < enemy_uboat.Length; i++) {


				// An enemy within 1000 units of the ship is activated and a farther one is
				// deactivated. SetActive is called only when the state actually changes.
				if (enemy_uboat[i] != null) {
							dist = Vector3.Distance(ShipBodyPosition.transform.position, enemy_uboat[i].transform.position);
							if (dist < 1000) {
							if (!enemy_uboat[i].active) enemy_uboat[i].SetActive(true);
							} else {
							if (enemy_uboat[i].active) enemy_uboat[i].SetActive(false);
				}
			}	else 	enemy_uboat[i] = null;


		}
		i=0;
		for (i = 0; i < enemy_apache.Length; i++) {
			
			
			if (enemy_apache[i] != null) {
				dist = Vector3.Distance(ShipBodyPosition.transform.position, enemy_apache[i].transform.position);
				if (dist < 1000) {
					if (!enemy_apache[i].active) enemy_apache[i].SetActive(true);
				} else {
					if (enemy_apache[i].active) enemy_apache[i].SetActive(false);
				}
			}	else 	enemy_apache[i] = null;
			
			
		}
	}





	//Level coulling system

	public virtual void CullingModule() {

		CurrentCamera = Camera.main.gameObject;
		// TransformHelper is moved to the camera and turned toward each clone. The angle between
		// that rotation and the camera's is under 90 degrees when the clone lies roughly in front
		// of the camera, about 0 straight ahead and about 180 behind.
		TransformHelper.transform.position = CurrentCamera.transform.position;

		//camera preparing
		
		for (int i = 0; i < Object_Positions.Length-1; i++) {

			if (Object_Clones[i] != null) {

				float angle=0;
				TransformHelper.transform.LookAt(Object_Clones[i].transform.position);
				angle = Quaternion.Angle(TransformHelper.transform.rotation, CurrentCamera.transform.rotation);
				// Only the last angle computed in the loop is kept in info.
				info =  angle.ToString();

				// Under the strategy camera each clone is deactivated and the radar is enabled.
				// Otherwise the renderer is toggled by the angle and the radar is disabled.
				if (Camera.main.gameObject == StrategyCamera) {

						Object_Clones[i].SetActive(false);
						RadarSystem.RadarEnabled = true;

				} else {

						RadarSystem.RadarEnabled = false;

						if (angle < 90)  Object_Clones[i].renderer.enabled = true; else Object_Clones[i].renderer.enabled=false;

				}
					}

			}

	}

	public virtual void Update() 
	{

		// One cycle lasts 41 frames. The counter reaches 20, 25, 30 and 35 once each for four
		// passes, and at 41 CargoSwicher runs and the count restarts from 0.
		ClonerTimer=ClonerTimer+1;
		if (ClonerTimer==20) Cloner();
		if (ClonerTimer==25) StructureCloner();
		if (ClonerTimer==30) EnemyActivator();
		if (ClonerTimer==35) GetCurrentDrawCalls();
		if (ClonerTimer>40) {CargoSwicher(); ClonerTimer=0;}

		// StrategyMode is the only pass that runs on every frame.
		StrategyMode();
	}

	public virtual void GetCurrentDrawCalls(){
		TotalDrawCalls=0;
		GameObject[] combined = GameObject.FindGameObjectsWithTag("combine");
		// Counts active combine-tagged objects that have a Renderer, whether or not that renderer
		// is enabled, and publishes the count to NodeSystem.
		foreach (GameObject clone in combined) 	if (clone.active && clone.GetComponent(typeof(Renderer)) != null) TotalDrawCalls=TotalDrawCalls+1;
		NodeSystem.TotalVisibleObjects=TotalDrawCalls;}
	private int TotalDrawCalls;



}
