using UnityEngine;

[System.Serializable]
public class MeshParticleFixTo : MonoBehaviour
{
	public GameObject fixto;
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Note: this empty 'Start' function has been added
		// as a base to attach the 'Enabled' checkbox.
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// Copies only x and z from fixto; the own height is kept.
		Vector3 position = transform.position;
		position.x = fixto.transform.position.x;
		position.z = fixto.transform.position.z;
		transform.position = position;
	}
}
