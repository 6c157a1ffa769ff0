/*
 * Draws a radar sweep with a LineRenderer. A ray is cast from this object along the rotated
 * offset's forward direction, and the hit distance divided by 30 moves marker along its local z.
 * Marker's world position then becomes one vertex of the line. Update draws only while ShipBody is
 * at or above height -5, and advanced chooses between one ray per frame and a full 90-ray redraw.
 */
using System;
using UnityEngine;
using System.Collections.Generic;    // without this you cannot use Lists.


[Serializable]
public class RadarSystem : MonoBehaviour
{
	// Properties
	public GameObject marker;
		
	public GameObject LineRendererObj;
	public GameObject ShipBody;
	
	[NonSerialized]
	public static bool RadarEnabled;
	
	// Local Variables
	public int rotationy = 0;
	
	public float distance = 0;
	
	// Game Var
	public GameObject offset; 
	
	public bool advanced = false;
	public int max_dist;
	
	public GameObject hitpointObject;
	private int linerenderid = 0;
	
	
	
	public RadarSystem() {
		max_dist = NodeSystem.Radar_Range;
	}
	
	
	public virtual void Start () {
	}
	
	// Update is called once per frame
	
	public virtual void Update () {
		
		if ( ShipBody.transform.position.y >= -5 )
		{
			LineRendererObj.SetActive(true);
			
			if ( !advanced )
			{
				this.GetRayPoint();	
			}
			else
			{
				this.RayOnLine();	
			}
			
		}
		else
			LineRendererObj.SetActive(false);
	}
	
	

	/// <summary>
	/// rotationy climbs 4, 8, …, 180 while linerenderid climbs 1 to 45, and the next call resets
	/// both to 0. Vertices 0 to 45 are rewritten in turn, and the yaw rotationy * 2 covers 0 to 360
	/// degrees in 8-degree steps.
	/// </summary>
	public virtual void GetRayPoint ()
	{		
		rotationy += 4;
		
		linerenderid ++;
		
		if ( rotationy > 180 )
		{
			rotationy = 0;
			
			linerenderid = 0;
		}
		
		offset.transform.localEulerAngles = new Vector3(offset.transform.localEulerAngles.x, rotationy * 2, offset.transform.localEulerAngles.z);
		
		LineRenderer streight_line_renderer = (LineRenderer) LineRendererObj.GetComponent(typeof(LineRenderer));
		
		RaycastHit hit;
		
		if (Physics.Raycast(transform.position, offset.transform.forward, out hit, max_dist) )
		{
			distance = hit.distance / 30;
			
			marker.transform.localPosition = new Vector3(marker.transform.localPosition.x, marker.transform.localPosition.y, distance);
		}
		else
		{
			// max_dist is an int, so this is integer division: a range of 100 gives 3. On a miss
			// marker is not moved, so the vertex below reuses its last position.
			distance = max_dist / 30;
		}
		
		streight_line_renderer.SetPosition(linerenderid, marker.transform.position);
	}
	
	
	
	public virtual void RayOnLine () {
		
		// Yaw i * 2 spans 0 to 178 degrees, which fills vertices 0 to 89 within a single frame.
		for ( int i =0; i < 90; i++ )
		{		
			offset.transform.localEulerAngles = new Vector3(offset.transform.localEulerAngles.x, i * 2, offset.transform.localEulerAngles.z);
		
			LineRenderer streight_line_renderer = (LineRenderer) LineRendererObj.GetComponent(typeof(LineRenderer));
			
			RaycastHit hit;
			
			if ( Physics.Raycast(transform.position, offset.transform.forward, out hit, max_dist) )
			{
				distance = hit.distance / 30;
			
				marker.transform.localPosition = new Vector3(marker.transform.localPosition.x, marker.transform.localPosition.y, distance);
			}
			else
				distance = max_dist / 30;
			
			streight_line_renderer.SetPosition(i, marker.transform.position);
		}
		
	}
	
	
	
}
