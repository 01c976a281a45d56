/*
 * Starts the attached clip at a random offset, then ramps its volume linearly up to full over one
 * second and disables itself.
 */
using UnityEngine;

public class AmbienceOffset : MonoBehaviour 
{
	bool isFadingOut;
	float fadeTimer;
	float fadeDuration = 1.0f;

	void Awake()
	{
		audio.time = Random.Range(0.0f, audio.clip.length);
	}

	void Update()
	{
		fadeTimer += Time.deltaTime;
		audio.volume = fadeTimer/fadeDuration;
		if (fadeTimer >= fadeDuration)
		{
			if (audio.volume > 1.0f)
			{
				audio.volume = 1.0f;
			}
			enabled = false;
		}
	}
}
