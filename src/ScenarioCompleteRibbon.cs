/*
 * Switches the ribbon to its defeat look by swapping in the DefeatRibbon material and setting the
 * child TextTitle to "Defeat!".
 */
using UnityEngine;

public class ScenarioCompleteRibbon : MonoBehaviour {
	public Material DefeatRibbon;

	public void ShowDefeat() {
		GetComponent<Renderer>().material = DefeatRibbon;
		transform.Find ("TextTitle").GetComponent <TextTitle>().SetText("Defeat!");
	}
}
