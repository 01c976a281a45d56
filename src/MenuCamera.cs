/*
 * Sets the orthographic camera's size in Awake so that one world unit covers one screen pixel
 * vertically.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour 
{
	public MenuCamera () {}

	private void Awake()
	{
		// Integer division: a 600-pixel screen gives 300, and so does a 601-pixel one.
		camera.orthographicSize = Screen.height / 2;
	}	
}
