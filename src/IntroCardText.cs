/*
 * Copies displayText into the DialogText child and a black-tagged copy into DialogShadow.
 */
using UnityEngine;

public class IntroCardText : MonoBehaviour 
{
	public string displayText;
	
	void Start ()
	{
		transform.Find ("DialogText").GetComponent<TextMesh>().text = displayText;
		transform.Find ("DialogShadow").GetComponent<TextMesh>().text = "<color=black>" + displayText + "</color>";
	}
}
