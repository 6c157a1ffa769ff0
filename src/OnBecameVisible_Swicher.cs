/*
 * Holds no state and does nothing; all its members are empty.
 */
using UnityEngine;

[System.Serializable]
public class OnBecameVisible_Swicher : MonoBehaviour
{
	public OnBecameVisible_Swicher()
	{
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	
	
	public virtual void Main()
	{
	}
}
