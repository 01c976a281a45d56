/*
 * Sets the card's text white on its main child and a darker tint on its shadow child.
 */
using UnityEngine;

public class TextCard : MonoBehaviour {
	public void SetText(string text) {
		transform.Find("TextCard Text").GetComponent<TextMesh>().text = "<color=white>"+text+"</color>";
		transform.Find("TextCard Shadow").GetComponent<TextMesh>().text = "<color=#484230>"+text+"</color>";
	}
}
