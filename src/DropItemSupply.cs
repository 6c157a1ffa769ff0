///Add everything for supply air craft
using UnityEngine;
[System.Serializable]
public class DropItemSupply : MonoBehaviour {
	
 public int type = 0;//0bullet
 public int amount = 0; //burst how many bullets
 public int timer = 0;//updatetimer
 public GameObject MainShip; //Main ship
 public Texture GUIIndicator;//Icon for resource drop which indetify where to go and value of drop item
 public Texture GUICollect;//icon for resource drop so player can send collector boat with indetified gui
 public float Distance = 0.0f; //distance
 public GUISkin GUIcustomSkin;//used gui style
 public virtual void Start () {
 
 }
 ///GUI math
 public virtual void OnGUI() {
    GUI.skin = GUIcustomSkin;//gui style used
	float Sizeofbuttons = Screen.width * 0.05f;//gui button sizebuttons
    Vector3 ObjectPosition = Camera.main.WorldToScreenPoint(transform.position);//posistion for resupple item
    if(ObjectPosition.z > 0)
    	if(!NodeSystem.TraderWindowIsOn) { //If trade window is off then show collect gui if its on
    	   // The collect button needs both the crate (above -1) and the ship (above -0.8) to be
    	   // surfaced. Otherwise only the location marker is drawn.
    	   if(!(transform.position.y <= -1))//avove water
    	      if(!(MainShip.transform.position.y <= -0.8f)) { //ship above water
    	          if(GUI.Button(new Rect(ObjectPosition.x-Sizeofbuttons/2,Screen.height-ObjectPosition.y-Sizeofbuttons/2,Sizeofbuttons,Sizeofbuttons),GUICollect)) {
    	              NodeSystem.ItemToCollect = gameObject;//Collect item
    	              NodeSystem.ColleactorBoatEnabled = true;//Spawn collector boat
    	          }   
    	   		  // Returning here keeps the marker from also being drawn over the button.
    	   		  return;	  
    	      }
    	   GUI.DrawTexture(new Rect(ObjectPosition.x-Sizeofbuttons/2,Screen.height-ObjectPosition.y-Sizeofbuttons/2,Sizeofbuttons,Sizeofbuttons),GUIIndicator);//Otherwise only show where the item is
    	} 
 }
 ///Math for update
 public virtual void Update () {
   if(gameObject.active) {
   	   timer++;	//Math for showing items with updown movement
	   // Below zero the crate rises 0.05 per frame, and above 0.3 it drops 0.29, so it keeps
	   // bobbing near the surface.
	   if(transform.position.y < 0) { //Math for showing gameobject
	   		Vector3 raised = transform.position;
	   		raised.y = transform.position.y+0.05f;//Some effect
	   		transform.position = raised;
	   }
		   
	   if(transform.position.y > 0.3f) { //Math for removing gameobject
			Vector3 lowered = transform.position;
			lowered.y = transform.position.y-0.29f;
			transform.position = lowered;
	   }
   }		   
    // The timer counts only while the object is active, so an inactive crate never expires. An
    // active one lasts 20001 frames.
    if(timer > 20000) //destroy object
      		  Destroy(gameObject);
 }
 ///Resupple when player touch it and then destory gameobject and show that hes doing good
 public virtual void OnCollisionEnter(Collision @object) {
  // Any other collision also destroys the crate, so it survives only until it touches something.
  if(@object.gameObject.tag == "MainShip" || @object.gameObject.tag == "boat")
  {
      ShipController.DieselStatus = ShipController.DieselStatus+3000;
      ShipController.TorpedoAmount = ShipController.TorpedoAmount+12;
      ShipController.AntiTorpedoAmount = ShipController.AntiTorpedoAmount+5;
      NodeSystem.InfoBox = true;
      NodeSystem.InfoBox_Header = "Air resupply items:";
      NodeSystem.InfoBox_Text = "+3000 l Fuel \n+12 Torpedo  \n+10 AntiTorpedo";
      NodeSystem.ItemToCollect = null;
      Destroy(gameObject);
  } else {
      Destroy(gameObject);  //if no resupply then destroy in sea
  }	
 }
}
