/*
 * Colours a piece by owner: player 1 gets the profile's chosen set material and player 2 the other
 * one; any other id changes nothing.
 */
using UnityEngine;

public class SetChessPieceMaterial : MonoBehaviour {
	public Material DarkMaterial;
	public Material LightMaterial;
	
	public void SetOwnedByPlayerID(int id) {
		if (id==1) {
			
			if (Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Dark)) {
				UseDarkMaterial ();
			} else {
				UseLightMaterial();
			}
		} else if (id==2){
			if (Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Dark)) {
				UseLightMaterial ();
			} else {
				UseDarkMaterial();
			}
		}
	}
	public void SetMaterial(Material newMaterial) {
		// Without a Renderer the call does nothing.
		if (renderer) {
			renderer.material = newMaterial;
		}
	}
	public void UseLightMaterial() {
		SetMaterial (LightMaterial);
	}
	public void UseDarkMaterial() {
		SetMaterial (DarkMaterial);
	}
}
