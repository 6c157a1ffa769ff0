///Add everything to Air Object
using UnityEngine;
[System.Serializable]
public class AirObject : MonoBehaviour {
	public int type = 0;//Type 0=enemy
	public int health = 0;//Default Health

	public GameObject Explosion;
	//Apply health to the object
	public virtual void Start() {
	 	health = 100;	
	}
	//Check if its life are less than zero and make explosion and destroy itself
	public virtual void Update () {
		if(health < 0)
		if(Explosion != null) {
			GameObject clone2 = (GameObject)Instantiate(Explosion, transform.position, Quaternion.identity);
			clone2.SetActive(true);
			Destroy(gameObject);
		}
		else Destroy(gameObject);
	}
	//Collider hit something
	public virtual void OnCollisionEnter(Collision @object) {
	   // Each hit tagged airbullet costs 25. From the 100 set in Start, four hits reach exactly 0,
	   // and only the fifth brings health to -25, which is below zero.
	   if(@object.gameObject.tag == "airbullet")
	      health = health-25;	
	   print(@object.gameObject.name);	
	   print("Object Health "+health);
	}
}
