///Add everything for anti-torpedo
using UnityEngine;
[System.Serializable]
public class AntiTorpedoBuckets : MonoBehaviour {
	public int timer = 0;//Updatetimer
	public Texture Icon;//Icon for anti-torpedo
	public virtual void Start () {
		timer = 0;		
		NodeSystem.AntiTorpedoIsInWater = true;//Add to system to tell anti-torpedo is active		
	}
	public virtual void Update () {
		// An object named exactly AntiTorpedo is skipped, so it never drifts or gets destroyed
		// here.
		if(gameObject.active && name != "AntiTorpedo") { //Math for Realistic movemen in water
			timer++;//Timer for destroying
			//Destroy anti-torpedo after its lifetime
			if(timer > NodeSystem.AntiTorpedoAlive*1.5f)
			{
				NodeSystem.AntiTorpedoIsInWater = false;//give information to system that torpedo is active and ready for launching
				Destroy(gameObject);
			}
			transform.Translate(Vector3.up  * -Time.deltaTime  * 0.3f);
			transform.Translate(Vector3.forward  * -Time.deltaTime  * 1.5f);
		}
	}
	public virtual void OnGUI() {
	  float Sizeofbuttons = Screen.width * 0.05f;//calculating size
	  Vector3 ObjectPosition = Camera.main.WorldToScreenPoint(transform.position);//Calculating position
	  ///Show icon and math where to insert icon
	  if(ObjectPosition.z > 0)
	  {
	       if(!NodeSystem.TraderWindowIsOn)
	          GUI.DrawTexture(new Rect(ObjectPosition.x-Sizeofbuttons/2,Screen.height-ObjectPosition.y-Sizeofbuttons/2,Sizeofbuttons,Sizeofbuttons),Icon);
	  }
	}
}
