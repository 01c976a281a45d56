/*
 * Writes a title into its text child and into a shadow child, which is tinted with a color tag.
 */
using UnityEngine;

public class SceneTitle : MonoBehaviour {
	public void SetTitle(string title) {
		transform.Find("Scene Title Text").GetComponent<TextMesh>().text = title;
		transform.Find("Scene Title Shadow").GetComponent<TextMesh>().text = "<color=#3c3624>"+title+"</color>";
	}
}
