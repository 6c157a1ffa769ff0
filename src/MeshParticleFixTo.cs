using UnityEngine;

[System.Serializable]
public class MeshParticleFixTo : MonoBehaviour
{
	public GameObject fixto;
	
	public MeshParticleFixTo()
	{
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Note: this empty 'Start' function has been added
		// as a base to attach the 'Enabled' checkbox.
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		float temp_float1;
		// Copies only x and z from fixto; the own height is kept.
		temp_float1 = fixto.transform.position.x;
		Vector3 temp_Transform1;
		temp_Transform1 = transform.position;
		float temp_float2;
		temp_Transform1.x = temp_float2 = temp_float1;
		Vector3 temp_Transform2;
		transform.position = temp_Transform2 = temp_Transform1;
		
		float temp_float3;
		temp_float3 = fixto.transform.position.z;
		Vector3 temp_Transform3;
		temp_Transform3 = transform.position;
		float temp_float4;
		temp_Transform3.z = temp_float4 = temp_float3;
		Vector3 temp_Transform4;
		transform.position = temp_Transform4 = temp_Transform3;
	}
	
	
	
	public virtual void Main()
	{
	}
}
