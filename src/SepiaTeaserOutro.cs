/*
 * Waits, starts a fade on its own UnlitFader, then loads Sepia Teaser 4.
 */
using UnityEngine;

public class SepiaTeaserOutro : MonoBehaviour {
	
	public float waitUntilFadeOut;
	public float fadeOutTime;
	public string nextLevelName;
	
	private bool fadingOut = false;
	
	// Update is called once per frame
	void Update () {
		if ( !fadingOut ) {
			waitUntilFadeOut -= Time.deltaTime;
			if ( waitUntilFadeOut <= 0 ) {
				
				GetComponent <UnlitFader>().FadeIn (fadeOutTime);
				fadingOut = true;
			}
		} else {
			// fadeOutTime is first passed to FadeIn and then reused as the countdown, so a value
			// of 2 gives FadeIn(2) and the load about 2 seconds later.
			fadeOutTime -= Time.deltaTime;
			if ( fadeOutTime <= 0 ) {
				Application.LoadLevel ( "Sepia Teaser 4" );
			}
		}
	}
}
