/*
 * Keeps this object under the ship at sea level, with its yaw opposite the main camera's.
 * RendererObject is shown only while the camera is below y 0, that is, underwater.
 */
using System;
using UnityEngine;

[Serializable]
public class UnderWaterHorizont : MonoBehaviour
{
    public GameObject ShipBody;

    public GameObject RendererObject;

  
    public virtual void Update()
    {
       transform.position = ShipBody.transform.position;
       // The first assignment copies the ship's position, then y is forced to 0, the water line.
       transform.position = new Vector3(transform.position.x,0,transform.position.z);
       transform.eulerAngles =new Vector3(transform.eulerAngles.x, Camera.main.gameObject.transform.eulerAngles.y,transform.eulerAngles.z);
       transform.eulerAngles =new Vector3(transform.eulerAngles.x, Camera.main.gameObject.transform.eulerAngles.y - 180,transform.eulerAngles.z );
       if(Camera.main.gameObject.transform.position.y < 0)
          RendererObject.renderer.enabled = true;
       else
          RendererObject.renderer.enabled = false;
    }
}
