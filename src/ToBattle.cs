/*
 * Plays the battle transition. Activate spawns a full-screen vignette sized in screen pixels,
 * fades it in over one second and starts the banner's entry. IsReady turns true after one more
 * second counted once the fade is done and the banner has stopped, and SceneMenu polls it before
 * loading the level.
 */
using UnityEngine;

public class ToBattle : MonoBehaviour {
	public GameObject Vignette;
	
	private float vignetteDuration = 1.0f;
	private float textDuration = 1.0f;
	
	private AnimatedMenuItem animatedMenuItem;
	private bool activated;
	
	private float textTimer;
	private float vignetteTimer;
	
	private GameObject toBattleVignette;
	
	private VignetteFade vignette;
	
	void Awake() {
		animatedMenuItem = GetComponent<AnimatedMenuItem>();
	}

	public void Activate() {
		toBattleVignette = (GameObject)Instantiate(Vignette);
		toBattleVignette.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
		
		vignette = toBattleVignette.GetComponent<VignetteFade>();
		vignette.FadeIn(vignetteDuration);
		
		activated = true;
		GetComponent<AnimatedMenuItem>().EnterStage();
	}
	
	public bool IsReady() {
		if (textTimer >= textDuration) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed step, so textTimer counts time and not
	/// frames.
	/// </summary>
	void FixedUpdate() {
		if (activated) {
			if (vignette.IsCompleted()) {
				if (!animatedMenuItem.IsMoving()) {textTimer += Time.deltaTime;}
			}
		}
	}
}
