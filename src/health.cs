/*
 * Tracks an object's hit points and runs its death once Health reaches zero or below. On death it
 * drops loot (more calls, tech points and a message for objects over 16000 health), clears a
 * torpedo lock on it, attaches smoke, and sets divedowntodeath. From then on it tilts and sinks
 * each frame. It is destroyed after 3000 frames, or at once if it is still above y 0.1. When it
 * passes y -30, a kill is counted and the saved user_kills counter is raised.
 */
using System;
using UnityEngine;

[Serializable]
public class health : MonoBehaviour
{
    public float Health ;

    public bool fixHeatlh;

    public float fixHeatlhAmunt;

    public bool divedowntodeath;

    public GameObject SmokeToDiveAfterDie;

    public bool dropped ;

    public bool BigEnemy;

    public GameObject dropItem;

    private int deathtimer;

    public virtual  void Awake()
    {
    }

    public virtual void Start()
    {
       dropped = false;
       divedowntodeath = false;

       if(SmokeToDiveAfterDie == null)
          print("Smoke not found");

       // A fixed amount replaces the Inspector value before the BigEnemy check below uses it.
       if(fixHeatlh)
          Health = fixHeatlhAmunt;

       if(Health > 16000)
          BigEnemy = true;
       else
          BigEnemy = false;

    }

    public virtual  void DropItem(int type,int amount)
    {
       // dropped makes this spawn at most one item over the object's life; later calls do nothing.
       if(!dropped)
       {
          GameObject item = (GameObject)Instantiate(dropItem, transform.position + new Vector3(UnityEngine.Random.Range(-10,10),transform.position.y + 5,UnityEngine.Random.Range(-10,10)), transform.rotation);
          ((DropedItem)item.GetComponent(typeof(DropedItem))).type = type;
          ((DropedItem)item.GetComponent(typeof(DropedItem))).amount = amount;
          item.SetActive(true);
          dropped = true;
       }
    }

    public virtual  void Update()
    {
       // divedowntodeath and dropped keep this death block from running a second time.
       if(Health <= 0 && divedowntodeath == false && dropped == false)
       {
          
          if(BigEnemy == true)
          {
           
             for(int a = 1; a < UnityEngine.Random.Range(2, 2 + NodeSystem.game_difficulty) ;a++)
                DropItem(UnityEngine.Random.Range(1,5), UnityEngine.Random.Range(1,100));
             
             // The reward grows with difficulty: difficulty 2 gives 5 tech points.
             int techPoints = 3 + NodeSystem.game_difficulty ;
             NodeSystem.InfoBox = true;
             NodeSystem.InfoBox_Header = "A heavy class enemy object destroyed!";
             NodeSystem.InfoBox_Text = "You got +" + techPoints + " techpoint!";
             NodeSystem.TechPoint += techPoints;
          }

          // The integer Random.Range gives item types 1 to 4 and amounts 1 to 99.
          DropItem(UnityEngine.Random.Range(1,5), UnityEngine.Random.Range(1,100));
          if(NodeSystem.TorpedoTarget == gameObject)
             NodeSystem.TorpedoTarget = null;

          if(SmokeToDiveAfterDie != null)
          {
             GameObject smoke = (GameObject)Instantiate(SmokeToDiveAfterDie, transform.position, Quaternion.identity);
             // The smoke is parented to the hull so it sinks with it.
             smoke.transform.parent = transform;
             smoke.SetActive(true);
          }
          Health = 0;
          divedowntodeath = true; 
       }
       if(divedowntodeath == true)
       {
          deathtimer++;
          if(deathtimer > 3000)
             Destroy(gameObject);
      
          float target  = Mathf.Lerp(transform.eulerAngles.x, 35 , Time.deltaTime * 0.01f); 
          transform.eulerAngles = new Vector3(target, transform.eulerAngles.y, transform.eulerAngles.z);
      
          // Sinking is 0.02 units per frame, so going from y 0 to -30 takes 1500 frames, before
          // the 3000-frame limit.
          float height = transform.position.y - 0.02f;
          transform.position =new Vector3(transform.position.x, height, transform.position.z);
          // A wreck still above y 0.1 after this step is removed without counting a kill.
          if(transform.position.y > 0.1f)
             Destroy(gameObject);

          if(transform.position.y < -30)
          {
             NodeSystem.TotalEnemyKill++;
             AddRankPoint(0.01f);
             Destroy(gameObject);
          }
       }
       
    }
    
    public virtual void AddRankPoint(float adding)
    {
       // Only the stored user_kills counter changes, by one per call.
       PlayerPrefs.SetInt("user_kills",PlayerPrefs.GetInt("user_kills") + 1);
    }
    
}
