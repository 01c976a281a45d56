/*
 * When tapped, plays the select sound, asks the scene menu to load the chosen scenario and
 * disables its own collider so a second tap does nothing.
 */
using UnityEngine;

public class SceneMenuStart : MonoBehaviour {
	public void OnTap() {
		AudioUI.Instance.Play(AudioEffectName.Select);
		GameObject.Find("SceneMenu").GetComponent<SceneMenu>().LoadSelectedScenario();
		this.collider.enabled = false;
	}
}
