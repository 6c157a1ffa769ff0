///Add everything for cargo drop when destroy carrier
using UnityEngine;
[System.Serializable]
public class Cargo : MonoBehaviour {

 public virtual void Start () {
 
 }
  ///Collider of cargo
 public virtual void OnCollisionEnter(Collision @object) {
  if(@object.gameObject.tag == "MainShip" || @object.gameObject.tag == "boat")
  {
      ///Util Vars for adding random stuff from Roof Cargo
      int cash = Random.Range(NodeSystem.ActualZone*100, NodeSystem.ActualZone*1000);//Money
      int fuel = Random.Range(1000, 3000);//fuel
      // The upper bound is exclusive: zones 0 and 1 always give 1 torpedo, and zone 4 gives 1 or
      // 2.
      int torper = Random.Range(1, 1+Mathf.Abs(NodeSystem.ActualZone/2));//Torpedos
      int anti = Random.Range(5, 5+Mathf.Abs(NodeSystem.ActualZone));//Antitorpedo
      float Tech = Random.Range(0.5f,  8);//Tech is like experience
      
      ///Transfer information to main ship
      NodeSystem.Cash+=cash;
      ShipController.DieselStatus+=fuel;
      ShipController.AntiTorpedoAmount+=anti;
      ShipController.TorpedoAmount+=torper;
       NodeSystem.TechPoint+=Tech;
      ShipController.moneyEarned = true;
      NodeSystem.InfoBox = true;
      NodeSystem.InfoBox_Header = "Container items:";
      NodeSystem.InfoBox_Text = "+金钱: "+cash+" $  +鱼雷: "+torper+"\n+反鱼雷: "+anti+" +燃料: "+fuel+" l\n"+"科技: "+Tech.ToString("F2");//Info about what happend
      Destroy(gameObject);//Destroy object in sea
  } else {
      Destroy(gameObject);//Destroy object in sea
  }
 }
}
