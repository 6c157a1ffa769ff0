/*
 * An empty component: its constructor, Start, Update and Main do nothing.
 */
using System;
[System.Serializable]
public class WeaponSystem : UnityEngine.MonoBehaviour
{
	public WeaponSystem() 
	{
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void Main()
	{
	}
}
