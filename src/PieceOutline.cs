/*
 * Switches this object's material to the selected-for-capture look.
 */
using UnityEngine;

public class PieceOutline : MonoBehaviour 
{
	public Material SelectedForCaptureMaterial;

	public void ShowSelectedForCapture()
	{
		renderer.material = SelectedForCaptureMaterial;
	}

}
