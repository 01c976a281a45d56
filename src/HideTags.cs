/*
 * Hides the renderers of direct children whose names begin with an underscore, once at wake.
 */
using UnityEngine;

public class HideTags : MonoBehaviour 
{
	void Awake()
	{
		foreach (Transform child in transform)
		{
			if (child.gameObject.name[0].Equals('_') && child.gameObject.renderer)
			{
				child.gameObject.renderer.enabled = false;
			}
		}
	}
}
