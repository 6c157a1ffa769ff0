/*
 * Holds the object's pitch at 90 degrees, keeping its current yaw and roll. Start sets it, and
 * Update sets it again whenever the x Euler angle differs from 90.
 */
using System;
using UnityEngine;

[Serializable]
public class rotationShift : MonoBehaviour
{
    public virtual void Start()
    {
       int a=90;
       Quaternion rot = transform.rotation;
       Vector3 angles = rot.eulerAngles;
       angles.x = a;
       rot.eulerAngles = angles;
       transform.rotation = rot;
    }

    public virtual void Update()
    {
       if(transform.rotation.eulerAngles.x != 90)
       {
          int a=90;
          Quaternion rot = transform.rotation;
          Vector3 angles = rot.eulerAngles;
          angles.x = a;
          rot.eulerAngles = angles;
          transform.rotation = rot;
       }
    }
}
