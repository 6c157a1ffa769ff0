/*
 * Steers an enemy torpedo. After a 200-frame launch phase it homes on MainShip, diverts toward a
 * nearby anti-torpedo decoy when one is found, and when hacked turns back on RootShip. Update
 * moves it, refreshes distance to whichever target it is chasing and applies damage within 10
 * units. OnGUI uses the same distance to size the marker, and between 10 and 200 units it offers a
 * button that spends battery to mark the torpedo as the plasma cannon's target. Detonation goes
 * through ExplosionAndDestroy, also reached by collisions, loss of target and the 4500-frame
 * limit.
 */
using System;

[Serializable]
public class EnemyTorpedo : UnityEngine.MonoBehaviour
{
    public int torpedo_timer;

    public UnityEngine.GameObject MainShip;

    public UnityEngine.GameObject target_Object_for;

    public float distance;

    private float speed;

    public UnityEngine.GameObject Explosion;

    public UnityEngine.Texture TorpedoGUI;

    public UnityEngine.Texture AntiTorpedoGUI;

    public UnityEngine.Texture ShootAbleGUI;

    public UnityEngine.GameObject RootShip;

    public float MainDamage;

    public UnityEngine.GameObject SmokeTrail;

    public int BatteryCostOfPlasmaCannon;

    public UnityEngine.GUISkin GUIcustomSkin;

    public float size;

    public bool exploded;

    public UnityEngine.Quaternion targetRotation;

    public bool Hacked;

    private bool collosion;

    public int Searchtimer;

    public UnityEngine.GameObject TargetAntiTorpedo;

    public bool TargetAntiTorpedoEnabled;

    public int ReactionTimer;

    public virtual void Start()
    {
        // Tuning scales with NodeSystem.game_difficulty d: the plasma shot costs d battery, damage
        // rolls from 200 to d*300-1, the decoy search runs every 11+20*d frames, and speed is 2+d
        // units per second.
        BatteryCostOfPlasmaCannon = NodeSystem.game_difficulty;
        MainDamage = UnityEngine.Random.Range(200, (NodeSystem.game_difficulty * 300));
        Hacked = false;
        ReactionTimer = (10 + (NodeSystem.game_difficulty * 20));
        TargetAntiTorpedoEnabled = false;
        exploded = false;
        // The collider stays off during the launch phase; homing turns it on.
        collider.enabled = false;
        // Starting at 1000 keeps the hit and plasma checks idle until the first real distance is
        // measured.
        distance = 1000;
        speed = (2 + NodeSystem.game_difficulty);
        target_Object_for = this.MainShip.gameObject;
    }

    public virtual void OnGUI()
    {
        float actualSize = default(float);
        UnityEngine.Vector3 screenSpace = UnityEngine.Camera.main.WorldToScreenPoint(transform.position);
        // The marker grows as the torpedo closes. At 150 units it is 0.01 + 0.5*0.06 = 4% of
        // screen width; beyond 300 it is a fixed 1%.
        if (distance <= 300) {
            actualSize = (UnityEngine.Screen.width * 0.01f + (1 - distance / 300) * (UnityEngine.Screen.width * 0.06f));
        }
        else {
            actualSize = (UnityEngine.Screen.width * 0.01f);
        }

        if (screenSpace.z <= 0) {
            return;
        }

        // Nothing is drawn during the 200-frame launch phase.
        if (torpedo_timer <= 200) {
            return;
        }

        // The plasma button appears only between 10 and 200 units, when battery exceeds the cost
        // and the torpedo is no more than 8 units below its target. A click charges the battery
        // and hands this torpedo to NodeSystem.
        if (distance < 200 && distance > 10 && ShipController.BatteryStatus > BatteryCostOfPlasmaCannon && transform.position.y > target_Object_for.transform.position.y - 8) {
            if (!TargetAntiTorpedoEnabled) {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((screenSpace.x - actualSize / 2), (UnityEngine.Screen.height - screenSpace.y - actualSize / 2), actualSize, actualSize), this.ShootAbleGUI);
            }
            else {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((screenSpace.x - actualSize / 2), (UnityEngine.Screen.height - screenSpace.y - actualSize / 2), actualSize, actualSize), this.AntiTorpedoGUI);
            }

            UnityEngine.GUI.skin = this.GUIcustomSkin;
            if (UnityEngine.GUI.Button(new UnityEngine.Rect((screenSpace.x - actualSize / 2), (UnityEngine.Screen.height - screenSpace.y - actualSize / 2), actualSize, actualSize), string.Empty)) {
                ShipController.BatteryStatus -= BatteryCostOfPlasmaCannon;
                NodeSystem.TorpedoPlasmaCanonTarget = this.gameObject;
            }

        }
        else {
            if (TargetAntiTorpedoEnabled) {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((screenSpace.x - actualSize / 2), (UnityEngine.Screen.height - screenSpace.y - actualSize / 2), actualSize, actualSize), this.AntiTorpedoGUI);
            }
            else {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((screenSpace.x - actualSize / 2), (UnityEngine.Screen.height - screenSpace.y - actualSize / 2), actualSize, actualSize), this.TorpedoGUI);
            }

        }

    }

    public virtual void Update()
    {
        UnityEngine.GameObject clone;
        // The hack tech converts any torpedo whose launcher still exists. Hacked then stays set
        // until RootShip is gone.
        if (NodeSystem.Tech_TorpedoHack && RootShip != null) {
            Hacked = true;
        }

        if (Hacked) {
            if (RootShip == null) {
                Hacked = false;
            }

            if (RootShip != null) {
                targetRotation = UnityEngine.Quaternion.LookRotation((RootShip.transform.position - transform.position));
            }

            // If RootShip has disappeared, the torpedo keeps its last rotation target for this
            // frame and is destroyed below.
            transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, targetRotation, (UnityEngine.Time.deltaTime * 0.8f));
            transform.Translate((UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * speed), UnityEngine.Space.Self);
            if (RootShip != null) {
                distance = UnityEngine.Vector3.Distance(transform.position, RootShip.transform.position);
            }
            else {
                UnityEngine.Object.Destroy(this.gameObject);
            }

            // A returning torpedo deals double damage to its launcher's health component within 10
            // units.
            if (distance < 10 && !exploded) {
                exploded = true;
                ((health)RootShip.GetComponent(typeof(health))).Health = (((health)RootShip.GetComponent(typeof(health))).Health - (MainDamage * 2));
                if (Explosion != null) {
                    clone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.Explosion, transform.position, UnityEngine.Quaternion.identity);
                    clone.SetActive(true);
                }

                UnityEngine.Object.Destroy(this.gameObject);
            }

            // Hacked torpedoes also detonate on breaking the surface (y above 0) or when the
            // MainShip target is gone.
            if (target_Object_for == null || transform.position.y > 0 || torpedo_timer > 4500) {
                ExplosionAndDestroy();
            }

        }
        else {
            AntiTorpedoSearch();
            torpedo_timer = (torpedo_timer + 1);
            // After 200 frames the torpedo steers toward the ship, turning 2.5 times faster within
            // 50 units, and enables its collider so collisions count.
            if (torpedo_timer > 200 && target_Object_for && !TargetAntiTorpedoEnabled) {
                targetRotation = UnityEngine.Quaternion.LookRotation((target_Object_for.transform.position - transform.position));
                if (distance > 50) {
                    transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, targetRotation, (UnityEngine.Time.deltaTime * 0.8f));
                }
                else {
                    transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, targetRotation, (UnityEngine.Time.deltaTime * 2));
                }

                collider.enabled = true;
            }

            // A decoy found by AntiTorpedoSearch overrides the ship as the steering target, and
            // distance then measures to the decoy.
            if (TargetAntiTorpedoEnabled && TargetAntiTorpedo != null) {
                targetRotation = UnityEngine.Quaternion.LookRotation((TargetAntiTorpedo.transform.position - transform.position));
                transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, targetRotation, (UnityEngine.Time.deltaTime * 0.8f));
            }

            transform.Translate((UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * speed), UnityEngine.Space.Self);
            if (target_Object_for != null) {
                if (TargetAntiTorpedoEnabled && TargetAntiTorpedo != null) {
                    distance = UnityEngine.Vector3.Distance(transform.position, TargetAntiTorpedo.transform.position);
                }
                else {
                    distance = UnityEngine.Vector3.Distance(transform.position, target_Object_for.transform.position);
                }

            }

            if (distance < 10 && !exploded) {
                exploded = true;
                // Reaching a decoy, or hitting while the shield is active, spends the torpedo
                // without harming the ship.
                if (!TargetAntiTorpedoEnabled && !NodeSystem.Tech_ShieldActive) {
                    ShipController.ShipHealth = ((int)((ShipController.ShipHealth - MainDamage)));
                    NodeSystem.ItemGetString = (("伤害 -" + MainDamage.ToString("F0")) + " 点");
                }

                ExplosionAndDestroy();
                // Destroyed here as well, because ExplosionAndDestroy removes the object only when
                // an Explosion prefab is assigned.
                UnityEngine.Object.Destroy(this.gameObject);
            }

            // Above y = -1 the torpedo is pushed down at 8 units per second with its smoke trail
            // hidden; underwater the trail shows.
            if (transform.position.y > -1) {
                if (SmokeTrail.active) {
                    SmokeTrail.SetActive(false);
                }

                transform.Translate((-UnityEngine.Vector3.up * UnityEngine.Time.deltaTime * 8), UnityEngine.Space.Self);
            }
            else {
                if (!SmokeTrail.active) {
                    SmokeTrail.SetActive(true);
                }

            }

            if (target_Object_for == null || torpedo_timer > 4500) {
                ExplosionAndDestroy();
            }

        }

    }

    public virtual void OnCollisionEnter(UnityEngine.Collision @object)
    {
        // Hits on objects tagged combine or uboat detonate it; other contacts are ignored here.
        if (@object.gameObject.tag == "combine" || @object.gameObject.tag == "uboat") {
            ExplosionAndDestroy();
        }

    }

    public virtual void AntiTorpedoSearch()
    {
        this.Searchtimer = (this.Searchtimer + 1);
        // Searches run once every ReactionTimer+1 frames, so every 51st frame with difficulty 2.
        if (this.Searchtimer <= this.ReactionTimer) {
            return;
        }

        UnityEngine.GameObject[] antiObjects = UnityEngine.GameObject.FindGameObjectsWithTag("antitorpedo");
        // Only the first decoy returned by the tag search is considered, and it diverts the
        // torpedo only within 120 units.
        if (antiObjects.Length > 0) {
            this.TargetAntiTorpedo = antiObjects[0];
        }
        else {
            this.TargetAntiTorpedo = null;
        }

        if (this.TargetAntiTorpedo != null && UnityEngine.Vector3.Distance(transform.position, this.TargetAntiTorpedo.transform.position) < 120) {
            this.TargetAntiTorpedoEnabled = true;
        }
        else {
            this.TargetAntiTorpedoEnabled = false;
        }

        this.Searchtimer = 0;
    }

    public virtual void ExplosionAndDestroy()
    {
        if (this.Explosion != null) {
            UnityEngine.GameObject clone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.Explosion, transform.position, UnityEngine.Quaternion.identity);
            clone.SetActive(true);
            UnityEngine.Object.Destroy(this.gameObject);
        }

    }
}
