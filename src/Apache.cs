///Add everything for enemy air craft
using UnityEngine;
[System.Serializable]
public class Apache : MonoBehaviour {
  public Texture[] GUITEXT; /// icons used for posistion, 0(default gui icon) ,1( with missle activated icon)
  public GameObject Rotor1;//main rotor
  public GameObject Rotor2;//back rotor
  public GameObject MainShip;//ship
  public GameObject RenderObject;//Main object
  public GameObject Weapon; //main gun
  public GameObject FirePosition;//fireposition of gun
  public GameObject ApacheBullet;//bullet of apache
  public float ShipDistance = 0.0f;//Distance for routes
  public Vector3 NewPosition;//newposition
  public float speed = 0.0f;//speed of movemnth
  public int ApacheCLASS = 0;//balance value
  public int health = 0;//health of object?
  public AudioClip HeliFire;//Gunsound
  public bool Active = false;//Active or not
  public int UpdateTimer = 0;//updatetimer
  public GUISkin GUIcustomSkin;//used gui style
  
  public int shootTimer = 0;//For shootting object
  
  public GameObject Explosion;//Explosion when object bubble
  public GameObject dropItem;//drop main item when object is destroyed
  
  public bool dropped = false;//ready to drop or is it dropped?
  public virtual void Start () {   
     NewPosition = new Vector3(Random.Range(-2500,2500),Random.Range(50, 10),Random.Range(-2500,2500));//Start position
     
     RenderObject.SetActive(false);
     speed = 13;
     // Starting at 1200 makes the first range check run on the first Update rather than after 600
     // frames.
     UpdateTimer = 1200;
     Active = false;
     
     dropped = false;
  }
  ///GUI
  public virtual void OnGUI() {
  GUI.skin = GUIcustomSkin;
  if(Active)
  if(!(ShipDistance >= 300) && !NodeSystem.Underwater) {
     float Sizeofbuttons = Screen.width * 0.06f;//Math of size
     Vector3 ObjectPosition = Camera.main.WorldToScreenPoint(transform.position);//Math of showing gui where is right place
      if(ObjectPosition.z > 0)
      if(NodeSystem.TechPoint >= 2) {
               if(NodeSystem.Tech_MissleTarget == gameObject) 
                   GUI.DrawTexture(new Rect(ObjectPosition.x-Sizeofbuttons/2,Screen.height-ObjectPosition.y-Sizeofbuttons/2,Sizeofbuttons,Sizeofbuttons),GUITEXT[1]);//If target then show active icon
               else
                   GUI.DrawTexture(new Rect(ObjectPosition.x-Sizeofbuttons/2,Screen.height-ObjectPosition.y-Sizeofbuttons/2,Sizeofbuttons,Sizeofbuttons),GUITEXT[0]);//if not target the show nonactive icon
                   
              // A button appears only on a helicopter that is not already the target. Each
              // selection costs 2 tech points, which the check above requires.
              if(NodeSystem.Tech_MissleTarget != gameObject && GUI.Button(new Rect(ObjectPosition.x-Sizeofbuttons/2,Screen.height-ObjectPosition.y-Sizeofbuttons/2,Sizeofbuttons,Sizeofbuttons),"")) {
                   ShipController.RocketFireFromJet = true;//Start Ship missle firing
                   NodeSystem.Tech_MissleTarget = gameObject;//Set new target systemwide
                   NodeSystem.TechPoint = NodeSystem.TechPoint-2;//Remove money from player
                   NodeSystem.ItemGetString = "发射导弹 -2 科技点";//Give text to system telling what is happening
              }             
      }
  }
  }
  ///Check if object is near them
  public virtual void Update() {
  
  if(Camera.main.transform.position.y >= 0)  //Sound Effect
     audio.volume = 0;//mute sound if player head is above water for immersive underwater sound
  else
     audio.volume = 0.7f;//default Hirecopter sound if is underwater
  
     UpdateTimer++;//Update Battlefield positions and movement
     // Visibility and waypoint refresh every 601 frames. Beyond 1000 units the helicopter is
     // hidden and stops moving and firing.
     if(UpdateTimer > 600)
     {
        ShipDistance = Vector3.Distance(transform.position, MainShip.transform.position);
        if(!(ShipDistance >= 1000)) 
        {
             RenderObject.SetActive(true);//Spawn plane
             Active = true;
        }
        else
        {
             Active = false;
             RenderObject.SetActive(false);//Hide plane
        }
        
        // The upper bound of an int Random.Range is exclusive, so this picks 1 or 2, a one-in-two
        // chance of a new waypoint.
        if(Random.Range(1, 3) == 2)
          NewPosition = new Vector3(Random.Range(-2500,2500),Random.Range(50, 10),Random.Range(-2500,2500)); //Random Direction after time the timout
          
        UpdateTimer = 0;
        NewPosition.y = Random.Range(35, 9);
     }

     if(Active) {
          // Within 500 units the waypoint keeps its height but takes the ship's x and z every
          // frame, so the helicopter chases the ship.
          if(!(ShipDistance >= 500) && !NodeSystem.Underwater) {
              speed = 13; //Normal speed
              NewPosition = new Vector3(MainShip.transform.position.x,NewPosition.y,MainShip.transform.position.z);//Attack to ship if under 500distance and not underwater
          }
          else
              speed = 3;//Slow speed if far from ship or ship is underwater
              
          ///Movement
          RotorVisual();
          MovementInRange();
          
          // Fires only within 80 units and while the ship sits above -2 in height.
          if(!(ShipDistance >= 80))
          if(!(MainShip.transform.position.y <= -2))
              WeaponActive();//Hit the targer from ship
     }
  }
  ///Active gun
  public virtual void WeaponActive() {
  Weapon.transform.LookAt(MainShip.transform.position);//Turn gun to direction of ship
  
  shootTimer++;
  // Higher ApacheCLASS shortens the reload: class 0 waits 251 frames, class 5 waits 151. Above 12
  // the timeout goes negative, and it fires every frame.
  int TimeOut = 250-(ApacheCLASS*20);//Calculate how quick object can shoot
  if(shootTimer > TimeOut)
  {
      float spread = 0.05f;
      // Quaternion.EulerAngles takes radians, so 0.05 gives roughly three degrees of scatter per
      // axis.
      GameObject clone = (GameObject)Instantiate(ApacheBullet, FirePosition.transform.position, FirePosition.transform.rotation*Quaternion.EulerAngles(Random.Range(-spread,spread), Random.Range(-spread,spread),Random.Range(-spread,spread))); //Shoot with some balance settings
      clone.SetActive(true);
      audio.PlayOneShot(HeliFire, 0.5F);//Effect of gun is firing
      shootTimer = 0;
  }
  }
  ///Movimg rotor around and also visual effect
  public virtual void RotorVisual() {
      Vector3 rotor1Angles = Rotor1.transform.localEulerAngles;
      // The main rotor's x angle copies the tail rotor's y angle, so one counter drives both.
      rotor1Angles.x = Rotor2.transform.localEulerAngles.y;
      Rotor1.transform.localEulerAngles = rotor1Angles;
      Vector3 rotor2Angles = Rotor2.transform.localEulerAngles;
      rotor2Angles.y = Rotor2.transform.localEulerAngles.y+27;
      Rotor2.transform.localEulerAngles = rotor2Angles;
  }
  ///Math to point where it looks and smooth changing
  public virtual void MovementInRange() {
       transform.Translate(Vector3.forward * Time.deltaTime * speed);
       Vector3 position = transform.position;
       // Height eases toward NewPosition.y while the look rotation stays level, so climbing and
       // turning are independent.
       position.y = Mathf.Lerp(transform.position.y, NewPosition.y, Time.deltaTime * 0.1f);
       transform.position = position;
       var lookDir = Quaternion.LookRotation(new Vector3(NewPosition.x, transform.position.y, NewPosition.z)-transform.position);
       transform.rotation = Quaternion.Slerp (transform.rotation, lookDir, Time.deltaTime * 0.3f);
  }
  /// Collider math
  public virtual void OnCollisionEnter(Collision @object) {
     if(@object.gameObject.tag == "airbullet")
     {
        // Type is 1 to 4 and amount 1 to 99, because the int upper bounds are exclusive.
        DropItem(Random.Range(1, 5),Random.Range(1, 100));//Drop Item
        Instantiate(Explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
        NodeSystem.TotalEnemyKill++;     
     } else {
        // Any other collision nudges it by up to 25 units in x and z, with height unchanged.
        transform.position =  transform.position+new Vector3(Random.Range(-25,25),0,Random.Range(-25,25)); 
     }
  }
  ///Droputem
  public virtual void DropItem(int type, int amount) {
     // The dropped flag limits each helicopter to a single drop.
     if(!dropped) {
        GameObject item = (GameObject)Instantiate(dropItem, transform.position, transform.rotation);
        item.GetComponent<DropedItem>().type = type;
        item.GetComponent<DropedItem>().amount = amount;
        item.SetActive(true);
        dropped = true;
     }
  }
}
