using UnityEngine;

/// <summary>
/// The dark vignette over the screen, faded in and out like an UnlitFader.
/// </summary>
public class VignetteFade : UnlitFader {
	
	public bool IsCompleted() {
		return IsComplete();
	}
}
