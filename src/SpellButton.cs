/*
 * Shows one spell as a cell of a sprite sheet and casts it when tapped, but only while it is
 * marked available. SetSpell starts it in the off look and parents it under the Spells owner, and
 * SetAvailable switches both its look and whether it can be cast.
 */
using UnityEngine;

public class SpellButton : MonoBehaviour {
	public MagicSpell spell;
	
	private bool canBeCast;
	
	/// <summary>
	/// Cell size in texture pixels: column 0 is the off look, column 1 the on look, and each
	/// spell's enum value picks a row.
	/// </summary>
	private float spriteWidth = 159.0f;
	private float spriteHeight = 32.0f;
	
	private float spriteX;
	private float spriteY;
	
	private Spells spells;
	
	public void SetSpell(MagicSpell spell, int order, Spells spells) {
		this.spell = spell;
		ShowSpell(spell, false);
		GetComponent<AnimatedMenuItem>().EnterStage();
		
		this.spells = spells;
		transform.parent = spells.transform;
	}
	
	public void SetAvailable(bool newValue) {
		ShowSpell(spell, newValue);
		canBeCast = newValue;
	}
	
	public void OnTap() {
		if (canBeCast) {spells.Cast(spell);}
	}
	
	/// <summary>
	/// For example, spell 2 on a 512x128 texture in the on state gives a top-left UV of (0.31, 0.5)
	/// and a size of (0.31, -0.25), so the cell extends downward in V.
	/// </summary>
	public void ShowSpell(MagicSpell spell, bool isOn) {
		spriteX = isOn ? spriteWidth : 0.0f;
		spriteY = spriteHeight*(int) spell;
		
		Mesh m = GetComponent<MeshFilter>().mesh;
		Vector2[] uvs = new Vector2[m.uv.Length];
		
		Texture t = renderer.material.mainTexture;
		Vector2 topLeft = new Vector2(spriteX/t.width,1-(spriteY/t.height));
		Vector2 spriteSize = new Vector2(spriteWidth/t.width,-spriteHeight/t.height);
		
		// Vertex 0 gets the cell's bottom-left, 1 the top-left, 2 the top-right and 3 the
		// bottom-right; the mesh needs at least four UVs.
		uvs[0] = topLeft+new Vector2(spriteSize.x*0,spriteSize.y*1);
		uvs[3] = topLeft+new Vector2(spriteSize.x*1,spriteSize.y*1);
		uvs[1] = topLeft+new Vector2(spriteSize.x*0,spriteSize.y*0);
		uvs[2] = topLeft+new Vector2(spriteSize.x*1,spriteSize.y*0);
		
		m.uv = uvs;
	}
}
