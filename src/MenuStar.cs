/*
 * Switches this object's renderer between three materials assigned in the Inspector for bronze,
 * silver and gold; each setter replaces the current material.
 */
using UnityEngine;

public class MenuStar : MonoBehaviour {
    public Material starBronzeMaterial;
    public Material starSilverMaterial;
    public Material starGoldMaterial;

    private Material starEmptyMaterial;

    private void Awake ()
	{	
		starEmptyMaterial = renderer.material;
	}

	public void SetBronze () {
        // The setters can be called in any order; the last call wins.
        renderer.material = starBronzeMaterial;
	}

    public void SetSilver() {
        renderer.material = starSilverMaterial;
    }

    public void SetGold() {
        renderer.material = starGoldMaterial;
    }
    
}
