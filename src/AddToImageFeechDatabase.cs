///Add everything to Image Database
using UnityEngine;
/// <summary>
/// All three methods are empty, so attaching this component adds no behaviour.
/// </summary>
[System.Serializable]
public class AddToImageFeechDatabase : MonoBehaviour {
	public virtual void Start () {
	
	}
	public virtual void Update () {
	
	}
	public virtual void Main () {
	
	}
}
