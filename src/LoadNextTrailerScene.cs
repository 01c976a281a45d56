/*
 * Pressing Space skips to the next trailer scene through the trailer sequence.
 */
using UnityEngine;

public class LoadNextTrailerScene : MonoBehaviour {

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			TrailerSequence.Instance.LoadNextLevel();
		}
	}
}
