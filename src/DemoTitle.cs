/*
 * Component whose Start and Update do nothing.
 */
using UnityEngine;

public class DemoTitle : MonoBehaviour {
	
	#region MonoBehaviour
	
	void Start () {
	}
	
	void Update () {
	}
	
	#endregion
}
