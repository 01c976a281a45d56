using UnityEngine;

//This re-rotates all board spaces by 0, 90, 180, or 270 degrees, for variance
//This is run on a parent object of many board spaces, and affects all of them
public class BoardInit : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		//do this for each child
		foreach (Transform child in GetComponentInChildren<Transform>())
		{
			//rotate by 0, 90, 180, or 270 degrees
			child.Rotate (Vector3.up * Random.Range(0, 4) * 90, Space.World);
		}
	}
}
