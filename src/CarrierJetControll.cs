///Add everything for Jet carrier
using UnityEngine;
[System.Serializable]
public class CarrierJetControll : MonoBehaviour {
	public bool isunderAttack = false; //is under attack
	public int timer = 0;//Updatetimer
	public float starthealth = 0.0f;//for calculatepoint
	public virtual void Start () {
	  starthealth = (gameObject.GetComponent<health>()).Health;//Default health
	}
	public virtual void Update () {
	  // While not under attack, health is sampled every 215 frames. Dropping below 95 percent, for
	  // example under 950 of 1000, starts the attack.
	  if(!isunderAttack && timer > 214) {     //After some time check that carrier is damaged
	      timer = 0;
	      float current = (gameObject.GetComponent<health>()).Health;
	      if(current < starthealth*0.95f)
	      {
	          isunderAttack = true;
	          NodeSystem.CarrierUnderAtack = true;  //Spawn enemy Air craft
	      }
	  }
	  timer++;
	  // After 8001 frames the alarm clears, whether a torpedo hit or health loss set it.
	  if(timer > 8000)
	  {//Attack is over
	      isunderAttack = false;
	      NodeSystem.CarrierUnderAtack = false;
	      timer = 0;
	  }
	}
	///Check if hit by player
	public virtual void OnCollisionEnter(Collision @object) {
	  if(@object.gameObject.tag == "mytorpedo")
	  {
	      isunderAttack = true;
	      NodeSystem.CarrierUnderAtack = true;   //Spawn enemy Air craft
	      print("Carrier war started");
	  }
	}
}
