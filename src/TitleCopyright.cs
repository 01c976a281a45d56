/*
 * Lowers the object on Awake by half the screen height beyond 600; a 768-pixel screen moves it
 * down 84.
 */
using UnityEngine;

public class TitleCopyright : MonoBehaviour {

	void Awake ()
	{	
		float letterBoxHeight = -((Screen.height - 600) * 0.5f);
		transform.position = new Vector3(transform.position.x, letterBoxHeight + transform.position.y, transform.position.z);
	}

	#region MonoBehaviour
	#endregion
}
