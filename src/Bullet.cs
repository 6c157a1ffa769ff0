///Add everything for live player fire which can destroy air craft
using UnityEngine;
[System.Serializable]
public class Bullet : MonoBehaviour {
 
 public int timer = 0;//Updatetimer
 public GameObject ExplodeObject; //Explodeobject
 public virtual void Start () {
      Vector3 angles = transform.eulerAngles;
      // Update moves along local up, so this tilt sets the flight direction relative to the spawn
      // rotation.
      angles.x = transform.eulerAngles.x-90;//Point for right location for up direction
      transform.eulerAngles = angles;
 }
 public virtual void Update () {
      transform.Translate(Vector3.up * Time.deltaTime * 100); //Simulating Rocket or Shotsgun
      
      timer++;
      // A bullet lives 151 frames, and is removed earlier once it drops below -0.5 in height.
      if(timer > 150) //remove bullet if too long destroy effect
        Destroy(gameObject);  
        
      if(transform.position.y < -0.5f)   //remove bullet if under water
        Destroy(gameObject);    
        
 }
  ///Collider check
 public virtual void OnCollisionEnter(Collision @object) {
       if(@object.gameObject.tag == "airobj")
       {
             @object.gameObject.GetComponent<Apache>().health = @object.gameObject.GetComponent<Apache>().health-250;//Remove health from enemy aircraft
       }
       GameObject clone = (GameObject)Instantiate(ExplodeObject, transform.position, Quaternion.identity); //Explode between air or in the sea
       clone.SetActive(true);
       
       Destroy(gameObject);
 }
}
