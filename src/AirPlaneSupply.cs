///Add everything for air craft that supply main ship
using UnityEngine;
[System.Serializable]
public class AirPlaneSupply : MonoBehaviour {
	public GameObject[] Rotors;//Rotor Controll
	public GameObject ShipBody;//Main Ship
	public GameObject DropItem;//Drop something
	public Vector3 NewPosition;
	public bool Resupply = false;//resuppy to ship
	public bool Active = false;//off/on script
	public int timer = 0;//updatetimer
	public float distance = 0.0f;//Distance
	public float shipdistance = 0.0f;//shipdistance
	public int timer2 = 0;//Calculatetimer
	public virtual void Start () {
		NewPosition = new Vector3(Random.Range(-2500,2500), 40,Random.Range(-2500,2500));
		Resupply = false;
	}
	public virtual void Update () {
	     timer++;
         // The counter resets after 301 frames, so the range check, rotor state and published
         // resupply flag refresh only that often.
         if(timer > 300)
         {
         	///Update Timer
			NodeSystem.AirResupply = Resupply;//if script has finded to ship then resupple is true;							
			timer = 0;
			///Getting distance between ship and air craft and stop rotors if range is too long
			if(Vector3.Distance(transform.position, ShipBody.transform.position) >= 1400) {
			     Rotors[0].SetActive(false);
			     Rotors[1].SetActive(false);
			     Rotors[2].SetActive(false);
			     Rotors[3].SetActive(false);
			     Rotors[4].SetActive(false);
			     Active = false;
			} else {
				 Rotors[0].SetActive(true);
			     Rotors[1].SetActive(true);
			     Rotors[2].SetActive(true);
			     Rotors[3].SetActive(true);
			     Rotors[4].SetActive(true);
				 Active=true;
			}
		}
		///Rotate rotors
		if(Active)
			RotorVisual();
		
		MovementInRange();//Update functions
	}
	/// <summary>
	/// Spins only the first four rotors, by 27 degrees per frame. The fifth rotor is only switched
	/// on and off above.
	/// </summary>
	public virtual void RotorVisual() {
		Vector3 rotor0Angles = Rotors[0].transform.localEulerAngles;
		rotor0Angles.z = Rotors[0].transform.localEulerAngles.z+27;
		Rotors[0].transform.localEulerAngles = rotor0Angles;
		Vector3 rotor1Angles = Rotors[1].transform.localEulerAngles;
		rotor1Angles.z = Rotors[1].transform.localEulerAngles.z+27;
		Rotors[1].transform.localEulerAngles = rotor1Angles;
		Vector3 rotor2Angles = Rotors[2].transform.localEulerAngles;
		rotor2Angles.z = Rotors[2].transform.localEulerAngles.z+27;
		Rotors[2].transform.localEulerAngles = rotor2Angles;
		Vector3 rotor3Angles = Rotors[3].transform.localEulerAngles;
		rotor3Angles.z = Rotors[3].transform.localEulerAngles.z+27;
		Rotors[3].transform.localEulerAngles = rotor3Angles;
	}
	public virtual void MovementInRange() {
		if(Resupply)
		   NewPosition = new Vector3(ShipBody.transform.position.x,30,ShipBody.transform.position.z);//Fly to main ship if resuppyMode is true
					
		timer2++;
        // Distances are refreshed every 13 frames, so the arrival test below can use values up to
        // 12 frames old.
        if(timer2 > 12)
        {
        	timer2 = 0;
			distance = Vector2.Distance(new Vector2(transform.position.x,transform.position.z), new Vector2(NewPosition.x,NewPosition.z));//Calculate distance that is between object and newposition
			shipdistance = Vector2.Distance(new Vector2(transform.position.x,transform.position.z), new Vector2(ShipBody.transform.position.x,ShipBody.transform.position.z));//Calculate distance that is between object and ship position
			///Randomize position if distance is zero and resuppy item to main ship then it is posible
		}

        // Within 60 horizontal units of the target a new random waypoint is chosen. In resupply
        // mode this is also the moment the drop happens.
        if(distance < 60) {
        	NewPosition = new Vector3(Random.Range(-2500,2500),Random.Range(70, 10),Random.Range(-2500,2500));//Moving around the map if he can't find where to go
			
			if(Resupply)
			{  //Drop supply if he finds ship
			   DropResource();
			   Resupply = false;			 
			}
		}
		
		///Move and look to player
		if(shipdistance >= 600)
		   transform.Translate(Vector3.forward * Time.deltaTime * 28);
		else
		   transform.Translate(Vector3.forward * Time.deltaTime * 60);//Move forward to position
		   
		// Aims at height 40 whatever the target's height, and turns only part of the remaining
		// angle each frame.
		var lookDir = Quaternion.LookRotation(new Vector3(NewPosition.x, 40, NewPosition.z)-transform.position);
        transform.rotation = Quaternion.Slerp (transform.rotation, lookDir, Time.deltaTime * 0.5f);//smooth look to target
	}
	///Drop Resource item to ship
	public virtual void DropResource() {
	    // Diesel is set to the value in NodeSystem.Ship_OilTank, not added to it.
	    ShipController.DieselStatus = NodeSystem.Ship_OilTank;//Transfer New Value of Oiltank to MainShip
		Resupply = false;		//off resuppy mode					     
		 if(DropItem != null)
		 {
		     GameObject clone2 = (GameObject)Instantiate(DropItem, transform.position + new Vector3(0,10,0), Quaternion.EulerAngles(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)));
		     clone2.SetActive(true);
		 }
	}
}
