/*
 * Animates an underwater caustics projector. It follows MainShip on x and z once it drifts past
 * Distance_Treshold, runs only while the main camera is below y 0, and steps through the Caustics
 * textures by add_ (0.8) per frame.
 */
using System;
using UnityEngine;

[Serializable]
public class WaterCaustic : MonoBehaviour
{
    public Texture[] Caustics;

    public GameObject MainShip;

    public float Distance;

    public Projector proj;

    public float Distance_Treshold ;

    public float timer;

    public int frame;

    public float add_ ;

  
    public virtual void Start()
    {
       proj = (Projector)GetComponent(typeof(Projector));
       add_ = 0.8f;
    }

    public virtual void Update()
    {
       Distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(MainShip.transform.position.x, MainShip.transform.position.z));
       if(Distance > Distance_Treshold)
       {
          transform.position = new Vector3(MainShip.transform.position.x, transform.position.y , MainShip.transform.position.z);
       }
       
       if(Camera.mainCamera.transform.position.y > 0)
          proj.enabled = false;
       else
          proj.enabled = true;
       
  
       timer += add_;
       // timer wraps to 0 once it passes the last index, and the texture index is its integer
       // part: 2.4 selects Caustics[2].
       if(timer > (Caustics.Length - 1))
          timer = 0 ;
       
       frame = (int)Mathf.Abs(timer);
       proj.material.SetTexture("_ShadowTex",Caustics[frame]);
    }

}
