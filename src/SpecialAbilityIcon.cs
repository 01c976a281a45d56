/*
 * Shows one 32-pixel cell of a sprite sheet on this object's mesh as a piece's ability icon, and
 * places the icon along the bottom of the screen. SetPieceType picks the cell's column and row and
 * resets the icon to its unusable look. SetCanBeUsed rewrites the mesh UVs, taking the cell two
 * rows lower for the usable look. SetSlot positions the icon.
 */
using UnityEngine;

public class SpecialAbilityIcon : MonoBehaviour
{
	private PieceType pieceType;
	private bool canBeUsed;
	
	private int iconColumn;
	private int iconRow;
	
	private float spriteWidth = 32f;
	private float spriteHeight = 32f;
	
	public void SetPieceType (PieceType pieceType)
	{
		this.pieceType = pieceType;
		
		switch (this.pieceType)
		{
		case PieceType.King:
			iconColumn = 0;
			iconRow = 0;
			break;
		case PieceType.Queen:
			iconColumn = 1;
			iconRow = 0;
			break;
		case PieceType.Bishop:
			iconColumn = 2;
			iconRow = 0;
			break;
		case PieceType.Rook:
			iconColumn = 3;
			iconRow = 0;
			break;
		case PieceType.Knight:
			iconColumn = 0;
			iconRow = 1;
			break;
		case PieceType.Pawn:
			iconColumn = 1;
			iconRow = 1;
			break;
		default:
			iconColumn = 3;
			iconRow = 1;
			break;
		}
		
		SetCanBeUsed (false);	// Sets uvs
	}
	
	public void SetCanBeUsed (bool canBeUsed)
	{
		this.canBeUsed = canBeUsed;
		
		// Spritesheet begins at top left, so shift down by Rows or Rows + 2
		
		float offsetX = iconColumn * spriteWidth;
		// Example: Rook at column 3, row 0, usable gives offsetY = 2 rows = 64 px. On a 128-px
		// texture, originX = 96/128 = 0.75 and originY = 1 - 64/128 = 0.5. The cell spans 0.25
		// each way, downward because the y size is negative.
		float offsetY = this.canBeUsed ? iconRow + 2 : iconRow;
		offsetY *= spriteHeight;
		
		Mesh targetMesh = GetComponent<MeshFilter>().mesh;
		Vector2[] newUVs = new Vector2[targetMesh.uv.Length];
		Texture texture = renderer.material.mainTexture;
		float originX = offsetX / texture.width;
		float originY = 1.0f - offsetY / texture.height;
		Vector2 originUV = new Vector2( originX, originY);
		Vector2 spriteSizeUV = new Vector2( spriteWidth / texture.width, -spriteHeight / texture.height);

		newUVs[0] = originUV + new Vector2(spriteSizeUV.x * 0, spriteSizeUV.y * 1);
		newUVs[3] = originUV + new Vector2(spriteSizeUV.x * 1, spriteSizeUV.y * 1);
		newUVs[1] = originUV + new Vector2(spriteSizeUV.x * 0, spriteSizeUV.y * 0);
		newUVs[2] = originUV + new Vector2(spriteSizeUV.x * 1, spriteSizeUV.y * 0);
		targetMesh.uv = newUVs;
	}
	
	public void SetSlot (int slot)
	{
		// Slot 0 sits at the right edge, and each higher slot sits one icon width further left.
		// The extra half width keeps the centred icon inside the edge.
		float offsetX = CodeHelp.Instance.ScreenEdgeRight() - slot * transform.localScale.x;
		offsetX -= transform.localScale.x * 0.5f;	// Icon's x,y is its center
		float offsetY = CodeHelp.Instance.ScreenEdgeBottom() + transform.localScale.y * 0.50f;
		float icon_z = -10f;
		transform.position = new Vector3 (offsetX, offsetY, icon_z);
	}
}
