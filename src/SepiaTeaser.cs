/*
 * Counts waitUntilFadeOut down each frame, then starts a 1.5 second FadeIn on the UnlitFader of
 * the object named BlackFade. Once that fader reports complete, it loads Sepia Teaser 1, but only
 * when loadNextLevel is set.
 */
using UnityEngine;

public class SepiaTeaser : MonoBehaviour {
	
	public bool loadNextLevel = false;
	public float waitUntilFadeOut;

	private bool fadingOut = false;
	
	// Update is called once per frame
	void Update () {
		if ( !fadingOut ) {
			waitUntilFadeOut -= Time.deltaTime;
			if ( waitUntilFadeOut <= 0 ) {
				fadingOut = true;
				GameObject.Find ("BlackFade").GetComponent <UnlitFader>().FadeIn (1.5f);
			}
		} else {
			if ( GameObject.Find ("BlackFade").GetComponent <UnlitFader>().IsComplete () ) {
				if ( loadNextLevel ) {
					Application.LoadLevel ( "Sepia Teaser 1" );
				}
			}
		}
	}
}
