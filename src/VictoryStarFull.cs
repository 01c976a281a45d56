/*
 * Animates a filled star settling in. It starts invisible at its prefab scale times
 * startScaleMultiplier, then over timeToSettle seconds moves linearly to the prefab scale while
 * fading in, and spawns particles once at the end.
 */
using UnityEngine;

public class VictoryStarFull : MonoBehaviour {
	public float startScaleMultiplier;
	public float timeToSettle;
	public GameObject VictoryStarParticles;
	
	private bool isSettling;
	private float timer;
	private Vector3 startScale;
	private Vector3 deltaScale;
	private Vector3 targetScale;
	
	/// <summary>
	/// Alpha 0 keeps the star hidden until Start sets its starting scale.
	/// </summary>
	void Awake() {
		GetComponent<Renderer>().material.SetColor("_Color", new Color(1,1,1,0));
	}

	// Use this for initialization
	void Start () {
		// For example, a target of 1 with a multiplier of 3 starts at 3 and is 2 halfway through.
		targetScale = transform.localScale;
		startScale = transform.localScale * startScaleMultiplier;
		deltaScale = targetScale - startScale;
		transform.localScale = startScale;
		isSettling = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(isSettling) {
			// Time.deltaTime is already scaled, so the settle follows timeScale once.
			timer += Time.deltaTime;
			// The timer is clamped so the last frame lands exactly on the target scale and full
			// alpha.
			if(timer > timeToSettle) {
				timer = timeToSettle;
				isSettling = false;
				if(VictoryStarParticles) {
					Instantiate(VictoryStarParticles, transform.position, VictoryStarParticles.transform.rotation);
				}
			}
			float progress = timer / timeToSettle;
			GetComponent<Renderer>().material.SetColor("_Color", new Color(1,1,1,progress));
			transform.localScale = startScale + deltaScale * progress;			
		}
	}
}
