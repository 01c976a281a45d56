/*
 * Plays the Land sound once, on the first collision after the object's x rotation has reached 330
 * degrees or more.
 */
using UnityEngine;

public class DemoMessageFallSound : MonoBehaviour {
	
	bool past360 = false;
	bool playedSound = false;
	
	// Update is called once per frame
	void Update () {
		if ( this.transform.rotation.eulerAngles.x >= 330f ) {
			past360 = true;
		}
	}
	
	void OnCollisionEnter () {
		if ( past360 && !playedSound ) {
			if ( AudioUI.Instance ) {
				AudioUI.Instance.Play ( AudioEffectName.Land );
			}
			playedSound = true;
		}
	}
}
