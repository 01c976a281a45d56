using UnityEngine;

/// <summary>
/// The vignette behind an options menu or dialog: it fades in by itself and destroys itself once
/// faded out, since its owners wait for it to be gone.
/// </summary>
public class OptionsVignette : UnlitFader {
	
	public float fadeInTime = 0.5f;
	private bool isFadingOut;
	
	void Start() {
		FadeIn(fadeInTime);
	}
	
	public new void FadeOut(float time) {
		base.FadeOut(time);
		isFadingOut = true;
	}
	
	void LateUpdate() {
		if (isFadingOut && IsComplete()) {
			Destroy(gameObject);
		}
	}
}
