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
	
	public GodRays()
	{
	}
	
	

	// Use this for initialization
	public virtual void Start ()
	{
		// Frame step per Update; the animation runs back and forth across the sequence.
		add_ = 0.2f;
		multiply = add_;
		timer = 0;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		
		float temp_float1;
		// Follows the main ship horizontally and pins the rays to sea level (y = 0).
		temp_float1 = MainShip.transform.position.x;
		Vector3 temp_Transform1;
		temp_Transform1 = transform.position;
		float temp_float2;
		temp_Transform1.x = temp_float2 = temp_float1;
		Vector3 temp_Transform2;
		transform.position = temp_Transform2 = temp_Transform1;
		
		float temp_float3;
		temp_float3 = MainShip.transform.position.z;
		Vector3 temp_Transform3;
		temp_Transform3 = transform.position;
		float temp_float4;
		temp_Transform3.z = temp_float4 = temp_float3;
		Vector3 temp_Transform4;
		transform.position = temp_Transform4 = temp_Transform3;
		
		int temp_int1;
		temp_int1 = 0;
		Vector3 temp_Transform5;
		temp_Transform5 = transform.position;
		float temp_float5;
		temp_Transform5.y = temp_float5 = temp_int1;
		Vector3 temp_Transform6;
		transform.position = temp_Transform6 = temp_Transform5;
		
		// Animates only when HighGraphicQuality is below 3; otherwise the material keeps its last
		// frame.
		if (NodeSystem.HighGraphicQuality < 3)
		{
			timer += multiply;
			// Turns around two frames before the end so Abs(timer) stays a valid index; a sequence
			// with fewer than 2 frames cannot animate.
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
	
	
	
	public virtual void Main()
	{
	}
}
