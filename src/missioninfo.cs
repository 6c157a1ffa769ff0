/*
 * A component holding one public string, info; its Main does nothing.
 */
using System;
[System.Serializable]
public class missioninfo : UnityEngine.MonoBehaviour
{
	public string info;
	public missioninfo() 
	{
	}
	public virtual void Main()
	{
		
	}
}
