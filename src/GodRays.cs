/*
 * Keeps a god-ray effect centred on the main ship at sea level. Unless
 * NodeSystem.HighGraphicQuality is 3 or more, it animates the material by stepping forward and
 * back through GodRaySeqeunce.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GodRays : MonoBehaviour
{
	public Texture[] GodRaySeqeunce;
	public Material GodRayMaterial;
	public GameObject MainShip;
	public float Distance;
	public float Distance_Treshold;
	public float timer;
	public int frame;
	public float multiply;
	public float add_;
	
	

	// Use this for initialization
	public virtual void Start ()
	{
		add_ = 0.2f;
		multiply = add_;
		timer = 0;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		
		Vector3 position = transform.position;
		position.x = MainShip.transform.position.x;
		position.z = MainShip.transform.position.z;
		position.y = 0;
		transform.position = position;
		
		if (NodeSystem.HighGraphicQuality < 3)
		{
			timer += multiply;
			// With 10 textures the timer rises by 0.2 until it passes 8, then falls until it drops
			// below 0, so frames run 0 to 8 and back.
			if (timer > (GodRaySeqeunce.Length - 2))
			{
				multiply = - add_;
			}
			if (timer < 0)
			{
				multiply = add_;
				frame = 0;
			}
			frame = (int)Mathf.Abs(timer);
			GodRayMaterial.mainTexture = GodRaySeqeunce[frame];
		}
	}
}
