/*
 * A popup with text and shadow labels and an OK button. Tapping OK plays a sound, slides the popup
 * out and broadcasts ButtonOKTapped to the object given to SetParentObject and its children; with
 * no parent set, only the popup closes.
 */
using UnityEngine;

public class SystemMessage : MonoBehaviour {
	
	private GameObject parentObject;
	private TextMesh textMesh;
	
	private void Start() {
		if (AudioUI.Instance) {
			AudioUI.Instance.Play(AudioEffectName.Sweep);
		}
	}
	
	public void HideButtonOK() {
		transform.Find("ButtonOK").gameObject.SetActive(false);
	}
	
	public void ShowNoMovesLeftForPlayerID(int id) {
		// Player 1 is addressed as "you"; any other ID is treated as the enemy.
		if (id == 1) {
			SetText("You have no possible moves!");
		} else {
			SetText ("The enemy has no possible moves!");
		}
	}
	
	public void SetParentObject(GameObject newParent) {
		parentObject = newParent;
	}
	
	public void SetText(string text) {
		transform.Find("SystemMessage Text").GetComponent<TextMesh>().text = "<color=white>" + text + "</color>";
		transform.Find("SystemMessage Shadow").GetComponent<TextMesh>().text = "<color=#3c1111>" + text + "</color>";
	}
	
	public void ButtonOKTapped() {
		if (AudioUI.Instance) {
			AudioUI.Instance.Play(AudioEffectName.Select);
		}
		GetComponent<AnimatedMenuItem>().ExitStage();
		if (parentObject) {
			parentObject.BroadcastMessage("ButtonOKTapped", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void ExitStage() {
		GetComponent<AnimatedMenuItem>().ExitStage();
	}
}
