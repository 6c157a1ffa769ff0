/*
 * A roaming craft that wanders between random waypoints and, when the player's ship comes close,
 * stops for a visit that repairs the ship once. Start places it on its first waypoint at height
 * 35. Each frame, Update turns the visual child ba on or off by distance and spins it, then
 * MovementInRange does the rest. MovementInRange steers toward NewPosition, runs the visit counter
 * stophalter, and picks a new waypoint on arrival. OnCollisionEnter either marks the craft to
 * leave (it is destroyed once far from the ship) or teleports it.
 */
using System;
using UnityEngine;

[Serializable]
public class UFO : MonoBehaviour
{
    public GameObject ba;

    public GameObject ShipBody;

    public GameObject DropItem;

    public Vector3 NewPosition;

    public int gameDifficulty;

    public bool Active ;

    public int timer ;

    public float distance ;

    public int stophalter ;

    public bool stop ;

    public int speed;

    public float shipdistance;

    public bool leaveSector;

  
    public virtual void Start()
    {
        // Read only here, so later changes to NodeSystem.game_difficulty do not affect this craft.
        gameDifficulty = NodeSystem.game_difficulty;
       // The spawn sits on this waypoint's x and z, so on the first MovementInRange the horizontal
       // distance is 0 and a far waypoint is picked at once.
       NewPosition = new Vector3(UnityEngine.Random.Range(- 2500, 2500), 30, UnityEngine.Random.Range(- 2500, 2500));
       transform.position = new Vector3(NewPosition.x, transform.position.y, NewPosition.z);
       transform.position = new Vector3(transform.position.x, 35, transform.position.z);
       speed = 200;
       leaveSector = false;
    }

    public virtual void Update()
    {
       // The distance check runs on every 11th frame, when timer passes 10 and is reset.
       timer++;
       if(timer > 10)
       {
          timer = 0;
          // This uses full 3D distance, while MovementInRange uses horizontal distance only.
          if( Vector3.Distance(transform.position, ShipBody.transform.position) > 1900 )
          {
             ba.SetActive(false);
             Active = false;
          }
          else
          {
             ba.SetActive(true);
             Active = true;
          }
       }
       
       if(Active)
          UfoVisual();
       MovementInRange();
    }

    public virtual  void UfoVisual()
    {
      ba.transform.localEulerAngles = new Vector3(ba.transform.localEulerAngles.x ,ba.transform.localEulerAngles.y + 2, ba.transform.localEulerAngles.z);
    }

    public virtual  void MovementInRange()
    {
       // Both distances ignore height and use only x and z.
       distance = Vector2.Distance(new Vector2(transform.position.x,transform.position.z), new Vector2(NewPosition.x,NewPosition.z));
       shipdistance = Vector2.Distance(new Vector2(transform.position.x,transform.position.z), new Vector2(ShipBody.transform.position.x, ShipBody.transform.position.z));
       // leaveSector is set only by an "airbullet" hit; after that the craft is removed once it is
       // more than 1500 units from the ship horizontally.
       if( leaveSector == true && shipdistance > 1500)
           Destroy(gameObject);

       // The trigger radius shrinks with difficulty: difficulty 3 gives 100 - 15 = 85 units. At
       // difficulty 20 or more it is zero or less, so no visit starts.
       if(shipdistance < 100 - (gameDifficulty * 5))
       { 
          // A visit starts only when none is running, because stophalter is zeroed only when a
          // visit ends.
          if(stop == false && stophalter == 0)
             stop = true; 
       }
        
       if(  stop == true )
       {
          stophalter++;
          // The exact match on 600 makes the repair and reward happen at most once per visit. It
          // needs the craft above y 10 and the ship above y -6.
          if( stophalter == 600  && transform.position.y > 10 && ShipBody.transform.position.y > -6 )
          {
             // These set the ship's diesel, battery and health to the values held in NodeSystem.
             ShipController.DieselStatus = NodeSystem.Ship_OilTank ;
             ShipController.BatteryStatus = NodeSystem.Ship_BatteryCapacity;
             ShipController.ShipHealth = (int)NodeSystem.Ship_Health;
             NodeSystem.TechPoint += 10;
             NodeSystem.InfoBox = true;
             NodeSystem.InfoBox_Header = "UFO Contact Report:";
             NodeSystem.InfoBox_Text = "An alien spacecraft repaired your ship and fully charged the batteries and you got +10 Techpoint .";
          }
          
          
          // Resetting after 4000 frames ends the visit and allows a new one to start.
          if(stophalter > 4000)
          {
             stophalter = 0;
             stop = false;
          }     
       }
       
       if(distance < 100)
       {
          // The wander area grows with difficulty: difficulty 2 gives ±7200 on x and z. The
          // integer overload of Random.Range gives heights 15 to 34.
          int range = 6000 + (gameDifficulty * 600);
          NewPosition = new Vector3(UnityEngine.Random.Range(- range, range), UnityEngine.Random.Range(15, 35), UnityEngine.Random.Range(-range, range));
         
          if(NewPosition.y < 10 && NewPosition.y > -10)
             NewPosition.y = 60 ;
       }

  
       // The craft crawls at 1 unit per second during frames 1 to 1500 of a visit and otherwise
       // flies at 270.
       if(stophalter == 0 || stophalter > 1500)
          transform.Translate(Vector3.forward * Time.deltaTime * 270);
       else
          transform.Translate(Vector3.forward * Time.deltaTime * 1);

 
       // The target includes NewPosition.y, so the craft also climbs or dives toward the waypoint
       // height.
       Quaternion lookRotation= Quaternion.LookRotation(new Vector3(NewPosition.x,NewPosition.y, NewPosition.z) - transform.position);
       transform.rotation = Quaternion.Slerp(transform.rotation,lookRotation , Time.deltaTime * 10);
    }

    public virtual  void DropResource()
    {
       // The item appears 10 units above the craft, with a random rotation.
       GameObject drop = (GameObject)Instantiate(DropItem, transform.position + new Vector3(0,10,0), Quaternion.EulerAngles(UnityEngine.Random.Range(0,360),UnityEngine.Random.Range(0,360),UnityEngine.Random.Range(0,360)));
       drop.SetActive(true);
    }

    public virtual void OnCollisionEnter(Collision @object)
    {
       // Any other collision teleports the craft to a random point within ±5000 on x and z.
       if(@object.gameObject.tag == "airbullet")
          leaveSector = true;
       else
          transform.position = new Vector3(UnityEngine.Random.Range(-5000, 5000), UnityEngine.Random.Range(15,35), UnityEngine.Random.Range(-5000, 5000));
       // A hit during a visit jumps the counter past the slow phase, so the craft departs at full
       // speed, and frame 600 can no longer be reached in this visit; the visit still runs out.
       if(stophalter > 0)
          stophalter = 1501;
       stop = stophalter > 0;
       // Setting the waypoint height to 100 makes the craft climb after any hit.
       NewPosition.y = 100;
    }
        
}
