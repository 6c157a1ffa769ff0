using System;
using UnityEngine;
using System.Collections.Generic;    // without this you cannot use Lists.


/// <summary>
/// Holds per-ship counts of resources and ammunition; it has no logic of its own.
/// </summary>
[Serializable]
public class ShipInventory : MonoBehaviour
{
	
	public int StructurePoint;
	public int Oil;
	
	public int CapacitorChrage;
	
	
	public int OxigenTank;
	
	public int BME;
	
	public int RepairPack;
	
	public int MetalCraps;
	
	public int UpgradePlatine;
	
	public int Torpedo;
	
	public int CannonBullet;
	public int AntiAirBullet;
	
	public int AntiTorpedo;
	
	
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	
}
