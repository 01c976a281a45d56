/*
 * Spins the object about its own up axis at -30 degrees per second.
 */
using UnityEngine;

public class WindmillFan : MonoBehaviour {
	private float anglePerSecond = -30;
	
	void FixedUpdate () {
		transform.Rotate(transform.up * anglePerSecond * Time.deltaTime, Space.World);
		 
	}
}
