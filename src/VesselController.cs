/*
 * AI for an enemy surface vessel. Each frame, Update holds it at sea level, steers it by two
 * forward ray probes, and, while Active, sounds its horn, chases the player, fires its cannon and
 * launches torpedoes. Every 301 frames it refreshes the distance to MainShip, shows or hides
 * RenderObject within 900 units, may pick a new random waypoint, and reruns the ray probes. OnGUI2
 * draws radar and lock-on icons that set NodeSystem.TorpedoTarget, and CheckBoundOverlappin
 * removes the vessel if it overlaps a "combine" object. Both run only when other code calls them.
 */
using System;
using UnityEngine;

[Serializable]
public class VesselController : MonoBehaviour
{
    public int EnemyCLASS;

    public bool Convoy;

    public Vector3 NewPosition;
    
    public float ShipDistance;

    public int updateTimer;

    public GameObject MainShip;

    public GameObject Loveg;

    public bool Active ;

    public GameObject RenderObject;

    public AudioClip AudioHorn;
    public int hornTimer ;
    public int hornTimeFrame ;

    public bool TorpedoLauncher_enabled ;

    public GameObject Torpedo;

    public int targetagainTimer = 0;

    public GameObject CannonBase;

    public GameObject CannonBullet;
    public int shoot_intervall = 0;
    public int shoot_timer = 0;
    public int shoot_timer2 = 0; //Torpedo
    public float launchDistance = 0;
    public GameObject Ray1;

    public GameObject Ray2;

    public bool R1Clear;

    public bool R2Clear;

    public GUISkin GUIcustomSkin;

    public float CurrentHealth;

    public Texture SignalGUI;

    public Texture LockAbleGUI;

    public Texture IsLocedGUI;
    
    public  bool OverlapCheck = false;

    public virtual void Start()
    {
       // The integer Random.Range gives 50 to 99.
       hornTimeFrame = UnityEngine.Random.Range(50,100);
       NewPosition = new Vector3(UnityEngine.Random.Range(-2500, 2500), UnityEngine.Random.Range(50, 10), UnityEngine.Random.Range(-2500, 2500));
       // A higher class fires more often: class 4 waits 300 - 60 = 240 frames between shots.
       shoot_intervall = 300 - (EnemyCLASS * 15);
       
       if(NodeSystem.game_difficulty < 3)
          TorpedoLauncher_enabled = false;
       else
          TorpedoLauncher_enabled = true;
       // The distance starts at 1000 so no range check passes before the first refresh at frame
       // 301.
       ShipDistance = 1000 ;
       // Random start values stagger the first shots of different vessels.
       shoot_timer = UnityEngine.Random.Range(0, 500);
       shoot_timer2 = UnityEngine.Random.Range(0, 500);    
    }

    public virtual void Update()
    {
       updateTimer++;
       
       // While the ship is alive it is pinned to sea level every frame; a dead one loses its tag.
       ExpectionHandler();
       
       
       // Both probes start false, so until the first CollosionCheck the vessel is pushed along
       // world -z.
       if(R1Clear == true && R2Clear == true)
       {
          // With both probes clear, the vessel is pushed forward in local space. Below the
          // threshold targetagainTimer rises by two per frame, so turning toward NewPosition
          // starts after about 600 clear frames and then runs every frame.
          rigidbody.AddRelativeForce(0,0,4);
          targetagainTimer++;
          if(targetagainTimer > 1200)
             TurnToTarget();
          else
             targetagainTimer++;
       }
       else if (R1Clear == false && R2Clear == false)
          rigidbody.AddForce(0,0,-2);
       else
          rigidbody.AddForce(0,0, 2);
       
       // Rotate takes degrees here, so the dodge turns only 0.3 degrees per second.
       if(R1Clear == false)
          transform.Rotate(Vector3.up, -0.3f * Time.deltaTime);
       else if(R2Clear == false)
          transform.Rotate(Vector3.up,0.3f* Time.deltaTime);
 
       if(updateTimer > 300)
       {
          ShipDistance = Vector3.Distance(transform.position, MainShip.transform.position);
          if(RenderObject != null)
          {
             // hornTimer advances once per refresh, so a horn needs 51 to 100 refreshes, each 301
             // frames long.
             hornTimer++;
             if(ShipDistance < 900)
             {
                RenderObject.SetActive(true);
                Active = true;
             }
             else
             {
                Active = false;
                RenderObject.SetActive(false);
             }
          }
          
          // The integer Random.Range returns 1 or 2, so a new waypoint is picked half the time.
          if(UnityEngine.Random.Range(1,3) == 2)
             NewPosition = new Vector3(UnityEngine.Random.Range(-2500,2500), 0, UnityEngine.Random.Range(-2500,2500));
          
          updateTimer = 0;
          NewPosition.y = 0;
          
          CollosionCheck();
       }
       
       if(Active == true)
       {
        if(hornTimer > hornTimeFrame && AudioHorn != null )
          {
             hornTimer = 0 ;
             if(audio && AudioHorn != null)
                audio.PlayOneShot(AudioHorn,0.8f);
             hornTimeFrame = UnityEngine.Random.Range(50,100);
          }
          
          
          // Close to the player, the waypoint becomes the player's position: class 2 chases within
          // 270 units.
          if(ShipDistance < 200 + EnemyCLASS * 35)
             NewPosition = new Vector3(MainShip.transform.position.x, NewPosition.y ,MainShip.transform.position.z );
          // The cannon fires only while this hull is at or above y -1.
          if(CannonBase != null && CannonBullet != null && transform.position.y > -1)
             CannonShoot();

          if(EnemyCLASS > 0 && this.Torpedo != null && TorpedoLauncher_enabled == true && NodeSystem.ActualZone > 3)
             TorpedoLaunch();
       }
    }

    public virtual  void CannonShoot()
    {
       // The turret yaws toward the player at its own height, so bullets leave level.
       CannonBase.transform.LookAt(new Vector3(MainShip.transform.position.x, CannonBase.transform.position.y, MainShip.transform.position.z));


       GameObject bullet;
       // Shots need the player within 500 units and above y -2, that is, surfaced.
       if(ShipDistance < 500 && MainShip.transform.position.y > -2)
       {
          shoot_timer++;
          if(shoot_timer > shoot_intervall)
          {
             shoot_timer = 0;
             bullet = (GameObject)Instantiate(CannonBullet , CannonBase.transform.position , CannonBase.transform.rotation);
             bullet.SetActive(true);
          }
       }
    }

    public virtual  void TorpedoLaunch()
    {
       // Silent mode shortens the torpedo range: class 2 gives 80 units instead of 180.
       if(NodeSystem.SilentMode == true)
          launchDistance = 60 + (EnemyCLASS * 10);
       else
          launchDistance = 150 + (EnemyCLASS * 15);
       if(ShipDistance < launchDistance )
       {
          GameObject torpedo;
          // Torpedoes target only a submerged player, below y -2; class 3 fires every 2000 - 210 =
          // 1790 frames in range.
          if(MainShip.transform.position.y < -2)
          {
             shoot_timer2++;
             if(shoot_timer2 > 2000 - (EnemyCLASS * 70))
             {
                shoot_timer2 = 0 ;
                torpedo = (GameObject)Instantiate(this.Torpedo, transform.position + new Vector3(0,-5,0), transform.rotation);
                torpedo.SetActive(true);
             }
          }
       }
    }

    public virtual  void TurnToTarget()
    {
       // The target uses this hull's own y, so only yaw changes. The slerp factor of 0.03 per
       // second makes the turn very slow.
       Quaternion lookRotation = Quaternion.LookRotation(new Vector3(NewPosition.x, transform.position.y, NewPosition.z) - transform.position);
       transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 0.03f);
    }

    public virtual  void ExpectionHandler()
    {
       // Forces a living hull back to y 0.
       if(transform.position.y != 0 && ((health)gameObject.GetComponent(typeof(health))).Health > 0)
       {
          transform.position = new Vector3(transform.position.x, 0, transform.position.z);
	 
       }

       // Clearing the tag stops tag-based checks from treating the wreck as a live ship.
       if(((health)gameObject.GetComponent(typeof(health))).Health <= 0)
          gameObject.tag = string.Empty;
    }

    public virtual  void CollosionCheck()
    {
       // Each probe reports blocked if its ray hits any collider within 45 units along that
       // probe's forward axis.
       int rayLength = 45;

       if(Physics.Raycast(Ray1.transform.position, Ray1.transform.forward, rayLength))
          R1Clear = false;
       else
          R1Clear = true;
       
       if(Physics.Raycast(Ray2.transform.position, Ray2.transform.forward, rayLength))
          R2Clear = false;
       else
          R2Clear = true;
    }

    public virtual  void OnCollisionEnter(Collision @object)
    {
       // Touching a "combine" object throws the vessel up to 150 units on x and z and resets y to
       // 0.
       if(@object.gameObject.tag == "combine")
          transform.position = new Vector3(transform.position.x + UnityEngine.Random.Range(-150,150), 0,transform.position.z + UnityEngine.Random.Range(-150,150) );
    }
    
    public virtual  void OnGUI2()
    {
      GUI.skin = GUIcustomSkin;
      GUI.depth = 2;
      // Icons appear only within radar range, outside silent mode and while the trader window is
      // closed.
      if(ShipDistance < NodeSystem.Radar_Range && NodeSystem.SilentMode == false && NodeSystem.TraderWindowIsOn == false)
      {
         CurrentHealth = ((health)transform.GetComponent(typeof(health))).Health;
         if(CurrentHealth > 0)
         {
            // The icon is 8% of the screen width: 102.4 pixels on a 1280-wide screen.
            float iconSize = Screen.width * 0.08f;    //Magic STUFF
            Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
            // A positive z means the vessel is in front of the camera; GUI y is flipped from
            // screen y below.
            if(screenPos.z > 0 && transform.position.y < 35)
            {
               if(NodeSystem.TorpedoTarget != gameObject)
               {
                  if(ShipDistance < NodeSystem.Targeting_Range)
                  {
                     if(NodeSystem.AdvencedGameMode == false)
                     {
                        // In normal mode the icon is a button, and clicking it locks the vessel as
                        // the torpedo target; advanced mode only draws it.
                        if(GUI.Button(new Rect(screenPos.x - iconSize*0.5f, Screen.height - screenPos.y - (iconSize*0.5f), iconSize, iconSize), LockAbleGUI))
                           NodeSystem.TorpedoTarget= gameObject;
                     }
                     else
                        GUI.DrawTexture( new Rect(screenPos.x - iconSize * 0.5f, Screen.height - screenPos.y - (iconSize*0.5f), iconSize,iconSize), LockAbleGUI);
                  }
                  else
                     GUI.DrawTexture( new Rect(screenPos.x - iconSize * 0.5f, Screen.height - screenPos.y - (iconSize*0.5f), iconSize,iconSize), SignalGUI);
               }
               else
               {
                  GUI.DrawTexture( new Rect(screenPos.x - iconSize * 0.5f, Screen.height - screenPos.y - (iconSize*0.5f), iconSize,iconSize), IsLocedGUI);
                  // The lock is released once the locked vessel moves past targeting range.
                  if(ShipDistance > NodeSystem.Targeting_Range)
                     NodeSystem.TorpedoTarget = null;
               }
            }
         }
      }
    }
    
    public virtual void CheckBoundOverlappin()
    {
        GameObject []combineObjects = GameObject.FindGameObjectsWithTag("combine");
        int i = 0 ;
        while( i < combineObjects.Length)
        {
            if(combineObjects[i].renderer.bounds.Intersects(RenderObject.renderer.bounds))
            {
                print("OVERLAP DETECTED SHIP DESTROYED");
                // Destroy takes effect at the end of the frame, so the loop finishes and the final
                // message and flag are still set.
                Destroy(gameObject);
            }
            i++;
        }
        print("OVERLAP Check OK ");
        OverlapCheck = true;
    }
     
}
