/*
 * Shakes the camera for a set time by jittering position and rotation around a saved rest pose,
 * with the jitter fading to zero. Awake disables the component so Update idles until Shake saves
 * the pose, sets the timer, enables it and plays the BoomShake sound; Update turns it off again
 * once the timer reaches zero.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	private float shakeTimer;
	private float shakeDuration;
	private Quaternion originRotation;
	private Vector3 originPosition;
	
	private float shake_intensity = 0.05f;
	private float standardDuration = 0.75f;

	void Awake() {
		enabled = false;	
	}
	
	private bool activated = true;
	void Update () {
		if (activated) {
			
			shakeTimer-= Time.deltaTime;
			if (shakeTimer<0)
				shakeTimer = 0;
			
			// Jitter fades linearly: duration 0.75 with 0.375 s left gives 0.5 × 0.05 = 0.025; at
			// zero it is 0, so the last frame puts position and rotation back on the rest pose.
			float percentRemaining = shakeTimer/shakeDuration;
			float shakeAmt = percentRemaining * shake_intensity;
			transform.position = originPosition + (Random.insideUnitSphere * shakeAmt);
			
			transform.rotation = new Quaternion(originRotation.x + Random.Range (-shakeAmt, shakeAmt)*0.2f, 
			                                    originRotation.y + Random.Range (-shakeAmt, shakeAmt)*0.2f, 
			                                    originRotation.z + Random.Range (-shakeAmt, shakeAmt)*0.2f, 
			                                    originRotation.w + Random.Range (-shakeAmt, shakeAmt)*0.2f);
			if (shakeTimer==0) {
				activated = false;
			}
			if (shakeTimer==0) {
				this.enabled = false;
			}
		}
	}
	
	public void Shake(float duration) {
		// The origin is captured only when no shake is running, so a call mid-shake keeps the
		// rest pose.
		if (!enabled) {
			originPosition = transform.position;
			originRotation = transform.rotation;
		}
		shakeTimer = duration;
		shakeDuration = duration;
		enabled = true;
		activated = true;
		AudioUI.Instance.Play (AudioEffectName.BoomShake);
	}
	public void Shake() {
		Shake (standardDuration);
	}
}
