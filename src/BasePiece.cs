/*
 * Holds inspector-assigned references to icon and effect prefabs and to piece materials; the class
 * has no behaviour of its own.
 */
using UnityEngine;

public class BasePiece : MonoBehaviour {
			
	public GameObject SelectedIcon;
	public GameObject TouchHereIcon;
	public GameObject CaptureHereIcon;
	public GameObject SpecialHereIcon;
	public Material BlackMaterial;
	public Material RedMaterial;
	public Material WhiteMaterial;
	public Material CapturedMaterial;
	public GameObject SacrificeParticles;
	public GameObject SickEffect;
}
