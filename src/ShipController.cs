using System;
using UnityEngine;

/// <summary>
/// The player's ship: holds its health, stores and the flags that the other scripts set, and acts
/// on them (depth by click, missile launch, plasma cannon, game over).
/// </summary>
[Serializable]
public class ShipController : MonoBehaviour
{
    [NonSerialized]
    public static int ShipHealth;
    [NonSerialized]
    public static float BatteryStatus;
    [NonSerialized]
    public static float DieselStatus;
    [NonSerialized]
    public static int TorpedoAmount;
    [NonSerialized]
    public static int AntiTorpedoAmount;
    [NonSerialized]
    public static bool IsGameOver;
    [NonSerialized]
    public static bool RocketFireFromJet;
    [NonSerialized]
    public static float target_depth;
    [NonSerialized]
    public static bool depht_controll_bybutton;
    [NonSerialized]
    public static GameObject TargetGameObject;
    [NonSerialized]
    public static bool moneyEarned;

    public GameObject Missle;

    public virtual void Start()
    {
       // Filled as the UFO's repair fills them.
       ShipHealth = (int)NodeSystem.Ship_Health;
       DieselStatus = NodeSystem.Ship_OilTank;
       BatteryStatus = NodeSystem.Ship_BatteryCapacity;
       IsGameOver = false;
    }

    public virtual void Update()
    {
       TargetGameObject = NodeSystem.TorpedoTarget;
       // Zones are 300-unit bands from the origin, rounded as an enemy's class is.
       NodeSystem.ActualZone = (int)Mathf.Round(Vector3.Distance(transform.position, Vector3.zero) / 300);
       NodeSystem.Underwater = transform.position.y < -2;

       if(!IsGameOver && ShipHealth <= 0)
       {
          IsGameOver = true;
          PlayerPrefs.SetInt("user_died", PlayerPrefs.GetInt("user_died") + 1);
          PlayerPrefs.SetInt("user_died_time", NodeSystem.TimerMin);
          PlayerPrefs.SetInt("user_died_zone", NodeSystem.ActualZone);
       }

       // A click on an enemy sub at another depth steers the ship to that depth.
       if(depht_controll_bybutton)
       {
          float y = Mathf.Lerp(transform.position.y, target_depth, Time.deltaTime);
          transform.position = new Vector3(transform.position.x, y, transform.position.z);
          if(Mathf.Abs(y - target_depth) < 0.1f)
             depht_controll_bybutton = false;
       }

       if(RocketFireFromJet)
       {
          GameObject missle = (GameObject)Instantiate(Missle, transform.position + new Vector3(0, 5, 0), transform.rotation);
          ((TMMissle)missle.GetComponent(typeof(TMMissle))).TargetObject = NodeSystem.Tech_MissleTarget;
          missle.SetActive(true);
          RocketFireFromJet = false;
       }

       // The torpedo was clicked and the battery already paid.
       if(NodeSystem.TorpedoPlasmaCanonTarget != null)
       {
          ((EnemyTorpedo)NodeSystem.TorpedoPlasmaCanonTarget.GetComponent(typeof(EnemyTorpedo))).ExplosionAndDestroy();
          NodeSystem.TorpedoPlasmaCanonTarget = null;
       }
    }
}
