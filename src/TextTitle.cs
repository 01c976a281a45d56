/*
 * Sets the title text white on its main child and dark red on its shadow child.
 */
using UnityEngine;

public class TextTitle : MonoBehaviour {
	public void SetText(string text) {
		transform.Find("TextTitle Text").GetComponent<TextMesh>().text = "<color=white>"+text+"</color>";
		transform.Find("TextTitle Shadow").GetComponent<TextMesh>().text = "<color=#4c1111>"+text+"</color>";
	}
}
