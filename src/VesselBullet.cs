/*
 * A projectile that aims at MainShip once in Start and then flies straight at 100 units per
 * second. It explodes on any collision or when it sinks below y -2, and it removes itself silently
 * after 300 frames.
 */
using System;
using UnityEngine;

[Serializable]
public class VesselBullet : MonoBehaviour
{
    public int timer;

    public GameObject ExplodeObject;

    public GameObject MainShip;
    
    public int Damage;
        
    public virtual void Start()
    {
       transform.LookAt(MainShip.transform.position);
    }

    public virtual void Update()
    {
       transform.Translate(Vector3.forward * Time.deltaTime * 100);
       timer++;
       if(timer > 300)
          Destroy(gameObject);

       if(transform.position.y < -2)
          Expolsion();
    }

    public virtual  void OnCollisionEnter(Collision @object)
    {
       // With the integer overload of Random.Range, the maximum is exclusive: zone 2 gives 150 to
       // 799 damage.
       Damage = UnityEngine.Random.Range(150, NodeSystem.ActualZone * 400);
       if(@object.gameObject.tag == "MainShip")
       {
          // With the shield on, the hit still explodes but deals no damage.
          if(NodeSystem.Tech_ShieldActive == false)
          {
              ShipController.ShipHealth -= Damage;
             NodeSystem.ItemGetString = "伤害 " + Damage + " 点";
          }
          
          Expolsion();
       }
       else
        Expolsion();
    }

    /// <summary>
    /// The explosion copy is scaled to 3 and activated, then the bullet is destroyed.
    /// </summary>
    public virtual  void Expolsion()
    {
       GameObject explosion = (GameObject)Instantiate(ExplodeObject, transform.position , Quaternion.identity);
       explosion.SetActive(true);
       explosion.transform.localScale = new Vector3(3,3,3);
       Destroy(gameObject);
    }
    
}
