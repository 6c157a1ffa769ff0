using UnityEngine;

[System.Serializable]
public class ItemHarvester : MonoBehaviour
{
	/// <summary>
	/// Has no behaviour of its own yet; every member is empty.
	/// </summary>
	public ItemHarvester()
	{
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
	
	
	
	public virtual void Main()
	{
	}
}
