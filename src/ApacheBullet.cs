///Add everything for enemy bullet
using UnityEngine;
[System.Serializable]
public class ApacheBullet : MonoBehaviour {
 public int timer = 0;//Updatetimer
 public GameObject ExplodeObject;//explodeobject
 public GameObject MainShip;//Ship main object
 public float DamageMultipiler = 0.0f;//multiply damage depending on difficulty
 public virtual void Start () {
   DamageMultipiler = 1+NodeSystem.game_difficulty;//depending on difficulty damage will be scaled
 }
 public virtual void Update () {
     transform.Translate(Vector3.forward * Time.deltaTime * 50); //Simulating missle or shotgun bullet
     timer++;
     if(timer > 150) //After timeout bullet will be gone
        Destroy(gameObject);     
 }
 public virtual void OnCollisionEnter(Collision @object) {
   if(@object.gameObject.tag == "MainShip")
   {
      // A float Random.Range includes both bounds. In zone 2 at difficulty 1, DamageMultipiler is
      // 2 and damage lies between 30 and 90.
      float calcdamage = Random.Range(30, 30+(NodeSystem.ActualZone*15)+(DamageMultipiler*15)); //Count damage and then hit it to ship
      ShipController.ShipHealth = (int)(ShipController.ShipHealth - calcdamage);
      NodeSystem.ItemGetString = "伤害 "+calcdamage.ToString("F0")+" 点";//Info what damage was delivered to player
   }
   // Any collision, not just one with the ship, spawns the explosion and removes the bullet.
   GameObject clone = (GameObject)Instantiate(ExplodeObject, transform.position, Quaternion.identity); //Explosion
   clone.SetActive(true);
   clone.transform.localScale = new Vector3(3,3,3);
   Destroy(gameObject);
 }
}
