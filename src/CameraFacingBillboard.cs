/*
 * Each frame turns the object to match the main camera's forward and up directions, so it lies
 * flat to the screen.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour {
	
	public Camera m_Camera;
	
	void Start() {
			m_Camera = Camera.main;
	}
	void Update() {
		transform.LookAt( transform.position + m_Camera.transform.rotation * Vector3.forward,
			m_Camera.transform.rotation * Vector3.up);
	}
}
