using UnityEngine;

/// <summary>
/// Fades the alpha of this object's material, as for a full-screen overlay or a caption: FadeIn
/// goes from clear to opaque and FadeOut from opaque to clear over the given seconds.
/// </summary>
public class UnlitFader : MonoBehaviour {
	
	private float fadeTime;
	private float fadeTimer;
	private float fromAlpha;
	private float toAlpha;
	
	public void FadeIn(float time) {
		StartFade(0.0f, 1.0f, time);
	}
	
	public void FadeOut(float time) {
		StartFade(1.0f, 0.0f, time);
	}
	
	public bool IsComplete() {
		return fadeTimer >= fadeTime;
	}
	
	private void StartFade(float from, float to, float time) {
		fromAlpha = from;
		toAlpha = to;
		fadeTime = time;
		fadeTimer = 0.0f;
		SetAlpha(from);
	}
	
	void Update() {
		if (!IsComplete()) {
			fadeTimer += Time.deltaTime;
			SetAlpha(Mathf.Lerp(fromAlpha, toAlpha, fadeTimer / fadeTime));
		}
	}
	
	private void SetAlpha(float alpha) {
		Color materialColor = renderer.material.color;
		materialColor.a = alpha;
		renderer.material.color = materialColor;
	}
}
