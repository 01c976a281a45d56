/*
 * Starts a screen transition by instantiating the matching prefab: the fade prefabs get an
 * UnlitFader told to fade in or out over fadeTime, while ToBattle is activated and the fade
 * arguments are ignored. Each call makes a new instance that is not kept here.
 */
using UnityEngine;

public class TransitionObjects : MonoBehaviour {

	public GameObject FadeWhite;
	public GameObject FadeBlack;
	public GameObject ToBattle;
	
	public void LoadTransition(TransitionType transition, bool isFadingIn, float fadeTime) {
		switch (transition) {
		case TransitionType.FadeBlack:
		
			UnlitFader fade = ((GameObject)Instantiate(FadeBlack)).GetComponent<UnlitFader>();
			if (isFadingIn) {
				fade.FadeIn(fadeTime);
			} else {
				fade.FadeOut(fadeTime);
			}
			break;
		case TransitionType.FadeWhite:
		
			fade = ((GameObject)Instantiate(FadeWhite)).GetComponent<UnlitFader>();
			if (isFadingIn) {
				fade.FadeIn(fadeTime);
			} else {
				fade.FadeOut(fadeTime);
			}
			break;
			
		case TransitionType.ToBattle:
			GameObject battle = (GameObject)Instantiate(ToBattle);
			battle.GetComponent<ToBattle>().Activate();
			break;
		
			
		default:
			break;
		}
	}
}
