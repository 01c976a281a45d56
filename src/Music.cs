/*
 * A persistent music player that adds its own AudioSource and stays disabled until a fade is
 * requested. Update then moves fadeTimer toward 0 or fadeDuration and sets volume to
 * fadeTimer/fadeDuration; for example, FadeIn(2) reaches 0.25 after 0.5 s. A finished fade-in
 * disables the component, and a finished fade-out destroys the object.
 */
using UnityEngine;

public class Music : MonoBehaviour 
{
	bool isFadingOut;
	float fadeDuration;
	float fadeTimer;
	
	void Awake()
	{
		enabled = false;
		gameObject.AddComponent<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}
	
	void Update()
	{
		if (isFadingOut)
		{
			fadeTimer -= Time.deltaTime;
		}
		else
		{
			fadeTimer += Time.deltaTime;
		}
		audio.volume = fadeTimer/fadeDuration;
		if (fadeTimer <= 0 || fadeTimer >= fadeDuration)
		{
			if (audio.volume < 0.0f)
			{
				audio.volume = 0.0f;
			}
			if (audio.volume > 1.0f)
			{
				audio.volume = 1.0f;
			}
			if (isFadingOut)
			{
				Destroy(gameObject);
			}
			else
			{
				enabled = false;
			}
		}
	}
	
	public void Play(AudioClip clip, bool fadeIn, float fadeDuration)
	{
		audio.clip = clip;
		if (fadeIn)
		{
			audio.volume = 0.0f;
		}
		audio.Play();
		if (fadeIn)
		{
			FadeIn(fadeDuration);
		}
	}
	
	public void Stop()
	{
		Destroy(gameObject);
	}
	
	public void FadeIn(float duration)
	{
		enabled = true;
		isFadingOut = false;
		fadeDuration = duration;
		fadeTimer = 0.0f;
	}
	
	/// <summary>
	/// Always fades from full volume, since fadeTimer starts at duration whatever the current
	/// volume is.
	/// </summary>
	public void FadeOut(float duration)
	{
		enabled = true;
		isFadingOut = true;
		fadeDuration = duration;
		fadeTimer = duration;
	}
}
