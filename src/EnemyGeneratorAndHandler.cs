/*
 * Populates a level with enemies when the scene loads. It reads the stored difficulty, then spawns
 * helicopters, jets, submarines, cargo holds, surface vessels and Typhoon submarines at random
 * positions around the world origin, and finally publishes the difficulty and enemy count to
 * NodeSystem. Each spawner except CargoCloner keeps rolling until its quota is placed, discarding
 * positions too close to the origin. Several spawners scale class and health with distance from
 * the origin in 300-unit steps. Difficulty must be stored before the spawners run, because their
 * counts and health read it, and CargoCloner takes it from NodeSystem.
 */
using System;

[Serializable]
public class EnemyGeneratorAndHandler : UnityEngine.MonoBehaviour
{
    public int EnemyUboatCountOnLevel;

    /// <summary>
    /// Half-width of the square around the origin in which spawn x and z are rolled; set to 2500 in
    /// the constructor.
    /// </summary>
    private int EnemyUboatRange;

    public int EnemyMaxClass;

    public float GeneratedDistance;

    /// <summary>
    /// Distance step per enemy class: class = round(distance from origin / 300).
    /// </summary>
    private int ClassDistanceBorders;

    public UnityEngine.GameObject UboatEnemy;

    public int game_difficulty;

    public int TotalEnemyOnLevel;

    public UnityEngine.GameObject TyphoonClass;

    public UnityEngine.GameObject Cargo;

    public UnityEngine.GameObject HelicopterEnemy;

    public UnityEngine.GameObject JetEnemy;

    public UnityEngine.GameObject levelGenerator;

    public UnityEngine.GameObject[] VesselEnemy;

    public EnemyGeneratorAndHandler()
    {
        this.EnemyUboatRange = 2500;
        this.ClassDistanceBorders = 300;
    }

    public virtual void Awake()
    {
        // Running in Awake places the enemies and sets the NodeSystem totals before any Start
        // method in the scene runs.
        this.TotalEnemyOnLevel = 0;
        this.game_difficulty = UnityEngine.PlayerPrefs.GetInt("level_difficulty");
        NodeSystem.game_difficulty = this.game_difficulty;
        // The submarine quota grows by 8 per difficulty step, so difficulty 2 gives 40.
        // HeliEnemyCloner uses the same count.
        this.EnemyUboatCountOnLevel = 24 + this.game_difficulty * 8;
        this.HeliEnemyCloner();
        this.JetEnemyCloner();
        this.EnemyCloner();
        this.CargoCloner(10 + NodeSystem.game_difficulty * 5);
        // With difficulty 2, cargo count is 10+10=20. The vessel count is 15 plus a roll of 10 to
        // 17, so 25 to 32.
        this.VesselEnemyCloner(15 + UnityEngine.Random.Range(10, this.game_difficulty * 9));
        this.TyphoonCloner();
        // Copied after all spawners finish, so the shared total includes every counted enemy;
        // cargo holds are not counted.
        NodeSystem.TotalEnemyOnLevel = this.TotalEnemyOnLevel;
    }

    public virtual void Start()
    {
    }

    public virtual void TyphoonCloner()
    {
        UnityEngine.Vector2 originVector = default(UnityEngine.Vector2);
        originVector.x = 0;
        originVector.y = 0;
        int i = 0;
        // Difficulty d yields d+1 Typhoons, each 15 to 50 units deep, more than 1000 units from
        // the origin, with 18000 + 3000*d health.
        while (i < 1 + this.game_difficulty) {
            UnityEngine.Vector3 newpos = new UnityEngine.Vector3(originVector.x + UnityEngine.Random.Range(this.EnemyUboatRange, -this.EnemyUboatRange), UnityEngine.Random.Range(-50, -15), originVector.y + UnityEngine.Random.Range(this.EnemyUboatRange, -this.EnemyUboatRange));
            this.GeneratedDistance = UnityEngine.Vector3.Distance(newpos, new UnityEngine.Vector3(0, 0, 0));
            if (this.GeneratedDistance > 1000) {
                UnityEngine.GameObject clone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.TyphoonClass, newpos, UnityEngine.Quaternion.identity);
                this.TotalEnemyOnLevel = this.TotalEnemyOnLevel + 1;
                clone.SetActive(true);
                ((health)clone.GetComponent(typeof(health))).Health = 18000 + this.game_difficulty * 3000;
                ((Typhoon_Uboat)clone.GetComponent(typeof(Typhoon_Uboat))).Stationary = false;
            }
            else {
                // Decrementing cancels the ++ below, so a rejected position costs a retry rather
                // than a slot. The loop ends only after the full quota is placed.
                i = i - 1;
            }
            ++i;
        }
    }

    public virtual void EnemyCloner()
    {
        UnityEngine.Vector2 originVector = default(UnityEngine.Vector2);
        originVector.x = 0;
        originVector.y = 0;
        int i = 0;
        while (i < EnemyUboatCountOnLevel) {
            UnityEngine.Vector3 newpos = new UnityEngine.Vector3(originVector.x + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange), UnityEngine.Random.Range(-20, -5), originVector.y + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange));
            this.GeneratedDistance = UnityEngine.Vector3.Distance(newpos, new UnityEngine.Vector3(0, 0, 0));
            // Submarines need more than 300 units from the origin and sit 5 to 20 units below the
            // surface.
            if (this.GeneratedDistance > 300) {
                UnityEngine.GameObject clone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.UboatEnemy, newpos, UnityEngine.Quaternion.identity);
                // Class from distance: at 1000 units, 1000/300 = 3.33 rounds to 3. That gives
                // health 300 to 1200 plus 150 per difficulty step, and the name EnemyUboat_3.
                float level = UnityEngine.Mathf.Round(this.GeneratedDistance / this.ClassDistanceBorders);
                this.TotalEnemyOnLevel = this.TotalEnemyOnLevel + 1;
                float HealthRoll = UnityEngine.Random.Range(level * 100, level * 400);
                clone.name = "EnemyUboat_" + level;
                ((health)clone.GetComponent(typeof(health))).Health = HealthRoll + this.game_difficulty * 150;
                ((Enemy_Uboat)clone.GetComponent(typeof(Enemy_Uboat))).EnemyCLASS = (int)level;
                ((Enemy_Uboat)clone.GetComponent(typeof(Enemy_Uboat))).Stationary = false;
                clone.SetActive(true);
            }
            else {
                i = i - 1;
            }
            ++i;
        }
    }

    public virtual void HeliEnemyCloner()
    {
        UnityEngine.Vector2 originVector = default(UnityEngine.Vector2);
        originVector.x = 0;
        originVector.y = 0;
        int i = 0;
        while (i < EnemyUboatCountOnLevel) {
            UnityEngine.Vector3 newpos = new UnityEngine.Vector3(originVector.x + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange), UnityEngine.Random.Range(50, 15), originVector.y + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange));
            this.GeneratedDistance = UnityEngine.Vector3.Distance(newpos, new UnityEngine.Vector3(0, 0, 0));
            // Helicopters spawn above the water, more than 600 units out. At 1500 units the class
            // is 5 and health is 500 to 1000 plus 80 per difficulty step, truncated to int.
            if (this.GeneratedDistance > 600) {
                UnityEngine.GameObject clone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.HelicopterEnemy, newpos, UnityEngine.Quaternion.identity);
                float level = UnityEngine.Mathf.Round(this.GeneratedDistance / this.ClassDistanceBorders);
                this.TotalEnemyOnLevel = this.TotalEnemyOnLevel + 1;
                clone.SetActive(true);
                float HealthRoll = UnityEngine.Random.Range(level * 100, level * 200);
                clone.name = "Apache_" + level;
                ((Apache)clone.GetComponent(typeof(Apache))).health = (int)(HealthRoll + this.game_difficulty * 80);
                ((Apache)clone.GetComponent(typeof(Apache))).ApacheCLASS = (int)level;
            }
            else {
                i = i - 1;
            }
            ++i;
        }
    }

    public virtual void JetEnemyCloner()
    {
        UnityEngine.Vector2 originVector = default(UnityEngine.Vector2);
        originVector.x = 0;
        originVector.y = 0;
        int i = 0;
        // Difficulty d places d+2 jets at height 50, more than 600 units from the origin; no
        // health or class is set here.
        while (i < 2 + this.game_difficulty) {
            UnityEngine.Vector3 newpos = new UnityEngine.Vector3(originVector.x + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange), UnityEngine.Random.Range(50, 50), originVector.y + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange));
            this.GeneratedDistance = UnityEngine.Vector3.Distance(newpos, new UnityEngine.Vector3(0, 0, 0));
            if (this.GeneratedDistance > 600) {
                UnityEngine.GameObject clone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.JetEnemy, newpos, UnityEngine.Quaternion.identity);
                float level = UnityEngine.Mathf.Round(this.GeneratedDistance / this.ClassDistanceBorders);
                this.TotalEnemyOnLevel = this.TotalEnemyOnLevel + 1;
                clone.SetActive(true);
            }
            else {
                i = i - 1;
            }
            ++i;
        }
    }

    public virtual bool CheckLevelComponentDistance(int distance, UnityEngine.Vector3 newpos)
    {
        UnityEngine.Vector3 enemyPosition;
        bool status = true;
        int x = 0;
        // Scans the LevelGenerator's instance Object_Positions and then the static
        // Structure_Positions. It returns false as soon as a checked position lies closer than
        // distance to newpos, and true otherwise.
        while (x < ((LevelGenerator)levelGenerator.GetComponent(typeof(LevelGenerator))).Object_Positions.Length - 1) {
            enemyPosition = ((LevelGenerator)levelGenerator.GetComponent(typeof(LevelGenerator))).Object_Positions[x];
            if (UnityEngine.Vector3.Distance(enemyPosition, newpos) < distance) {
                status = false;
                break;
            }
            ++x;
        }
        int i = 0;
        while (i < LevelGenerator.Structure_Positions.Length - 1) {
            enemyPosition = LevelGenerator.Structure_Positions[i];
            if (UnityEngine.Vector3.Distance(enemyPosition, newpos) < distance) {
                status = false;
                break;
            }
            ++i;
        }
        return status;
    }

    public virtual void VesselEnemyCloner(int count)
    {
        UnityEngine.Vector3 newpos;
        UnityEngine.Vector2 originVector = default(UnityEngine.Vector2);
        originVector.x = 0;
        originVector.y = 0;
        int i = 0;
        while (i < count) {
            newpos = new UnityEngine.Vector3(originVector.x + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange), 0, originVector.y + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange));
            // Rerolls until clear of level objects by 80 units, each roll at sea level.
            while (!this.CheckLevelComponentDistance(80, newpos)) {
                newpos = new UnityEngine.Vector3(originVector.x + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange), 0, originVector.y + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange));
            }
            this.GeneratedDistance = UnityEngine.Vector3.Distance(newpos, new UnityEngine.Vector3(0, 0, 0));
            // The clearance reroll above ignores origin distance, so a position within 600 still
            // discards the whole attempt and retries through the decrement.
            if (this.GeneratedDistance > 600) {
                // Integer Random.Range excludes Length, so the prefab is picked uniformly from all
                // entries.
                UnityEngine.GameObject clone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.VesselEnemy[UnityEngine.Random.Range(0, this.VesselEnemy.Length)], newpos, UnityEngine.Quaternion.identity);
                float level = UnityEngine.Mathf.Round(this.GeneratedDistance / this.ClassDistanceBorders);
                this.TotalEnemyOnLevel = this.TotalEnemyOnLevel + 1;
                clone.SetActive(true);
                // Health is 300 up to 300 + class*100, plus 80 per difficulty step. Class 4 (about
                // 1200 units out) rolls 300 to 700.
                float HealthCalc = UnityEngine.Random.Range((float)300, (300 + (level * 100)));
                ((health)clone.GetComponent(typeof(health))).Health = HealthCalc + this.game_difficulty * 80;
                ((VesselController)clone.GetComponent(typeof(VesselController))).Convoy = false;
                ((VesselController)clone.GetComponent(typeof(VesselController))).EnemyCLASS = (int)level;
            }
            else {
                i = i - 1;
            }
            ++i;
        }
    }

    public virtual void CargoCloner(int count)
    {
        UnityEngine.Vector2 originVector = default(UnityEngine.Vector2);
        originVector.x = 0;
        originVector.y = 0;
        int i = 0;
        // Cargo positions are used as rolled, with no origin-distance check and no retry. Each
        // cargo hold sits 10 to 25 units deep.
        while (i < count) {
            UnityEngine.Vector3 newpos = new UnityEngine.Vector3(originVector.x + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange), UnityEngine.Random.Range(-25, -10), originVector.y + UnityEngine.Random.Range(EnemyUboatRange, -EnemyUboatRange));
            this.GeneratedDistance = UnityEngine.Vector3.Distance(newpos, new UnityEngine.Vector3(0, 0, 0));
            UnityEngine.GameObject clone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.Cargo, newpos, UnityEngine.Quaternion.identity);
            clone.SetActive(true);
            clone.name = "CargoHold_";
            ++i;
        }
    }
}
