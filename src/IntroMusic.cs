/*
 * Survives scene loads and destroys itself once its audio stops playing.
 */
using UnityEngine;

public class IntroMusic : MonoBehaviour {
	
	public IntroMusic () {
		
	}
	
	void Start () {
		DontDestroyOnLoad (this.gameObject);
	}
	
	void Update () {
		if ( !audio.isPlaying ) {
			Destroy (this.gameObject);
		}
	}
}
