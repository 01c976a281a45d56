/*
 * On Awake, snaps the object to a screen anchor through CodeHelp, then shifts it right by offsetX.
 */
using UnityEngine;

public class ScreenPosition : MonoBehaviour {
			
	public TextAnchor anchor;
	public float offsetX;
	void Awake() {
		transform.position = CodeHelp.Instance.GetScreenAnchorPosition(anchor, transform.localScale, transform.position.z);
		transform.position += Vector3.right * offsetX;
	}
}
