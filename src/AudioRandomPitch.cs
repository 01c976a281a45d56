/*
 * Sets the audio pitch once to basePitch plus a random offset within plus or minus range/2.
 */
using UnityEngine;

public class AudioRandomPitch : MonoBehaviour 
{
	public float basePitch;
	public float range;
	
	void Awake()
	{
		audio.pitch = basePitch + Random.Range(-range/2.0f, range/2.0f);
	}
}
