/*
 * Sets the object in the bottom-left corner of the screen, inset by three quarters of its scale,
 * around a centred 800x600 layout.
 */
using UnityEngine;

public class SceneMenuBack : MonoBehaviour {
	void Awake() {
		float offsetX = -((Screen.width-800)*0.5f);
		float offsetY = -((Screen.height-600)*0.5f);
		
		transform.position = new Vector3(
			offsetX+transform.localScale.x*0.75f,
			offsetY+transform.localScale.y*0.75f,
			transform.position.z
		);
	}
}
