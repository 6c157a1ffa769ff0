/*
 * Drives the main-menu camera rig. It starts at a random spot and, while the menu is not loading,
 * glides toward EndVector. It turns 4.5 degrees per second around its up axis and eases its height
 * toward EndVector.y, while the child camera keeps looking 3 units above TargetObject.
 */
using System;
using UnityEngine;

[Serializable]
public class mainMenuCamRotate : MonoBehaviour
{
    public float targetpos = 0.8f;

    public GameObject TargetObject;

    public GameObject CameraT;

    public int rtimer ;

    public int randomt ;

    private Vector3 EndVector = new Vector3(13.58f, 6.53f, - 9.33f);

    public virtual void Start()
    {
       transform.position = new Vector3(UnityEngine.Random.Range(-80,30),UnityEngine.Random.Range(5,20),UnityEngine.Random.Range(0,35));
       randomt = UnityEngine.Random.Range(200,800);
       targetpos = transform.position.y;
    }

    public virtual  void Update()
    {
       if(MainMenu.loading == false)
          transform.position = Vector3.Lerp(transform.position, EndVector, Time.deltaTime * 0.2f);
    
       
       // The 3-unit offset aims the camera slightly above the target's pivot.
       CameraT.transform.LookAt(TargetObject.transform.position + new Vector3(0,3,0));
       if(rtimer > randomt)
       {
          targetpos = UnityEngine.Random.Range(3,10);
          randomt = UnityEngine.Random.Range(700,900);
          rtimer = 0;
       }

       transform.Rotate(Vector3.up * Time.deltaTime * 4.5f);
       // Height eases toward EndVector.y each frame, even while loading stops the main glide.
       float a = (Mathf.Lerp(transform.position.y,  EndVector.y, Time.deltaTime * 0.15f));
       transform.position = new Vector3(transform.position.x, a, transform.position.z);
    }
    
}
