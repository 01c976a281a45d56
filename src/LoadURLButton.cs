/*
 * Opens the inspector-set URL with Application.OpenURL when an OnTap message reaches it, such as
 * the one CursorControl broadcasts on a click.
 */
using UnityEngine;

public class LoadURLButton : MonoBehaviour 
{
	public string URL;

	public LoadURLButton () {}

	public void OnTap()
	{
		Application.OpenURL(URL);
	}
}
