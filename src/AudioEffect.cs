/*
 * A sound object that survives scene loads: once its audio source stops playing, it spawns the
 * queued follow-up prefab, if there is one, and then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class AudioEffect : MonoBehaviour 
{
	public float volume = 1.0f;
	public float pitch = 1.0f;
	public int priority = 128;
	public AudioClip audioClip;
	public bool loop;
	public bool bypassEffects;
	
	private GameObject nextAudioEffect;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Update()
	{
		if (!audio.isPlaying)
		{
			if (nextAudioEffect)
			{
				Instantiate(nextAudioEffect);
			}
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Only one follow-up is kept, so a later call replaces the earlier one.
	/// </summary>
	public void Queue(GameObject audioEffectObject)
	{
		nextAudioEffect = audioEffectObject;
	}
}
