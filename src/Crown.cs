/*
 * Holds a standard and an outline material for one crown model and applies them to the model and
 * its direct children. SetPlayer or SetChessSetMaterial must run first, because they choose the
 * pair; player 2 gets the set opposite the profile's, and any other ID gets the profile's own.
 */
using UnityEngine;

public class Crown : MonoBehaviour 
{

	public Material DarkMaterial;
	public Material DarkOutlineMaterial;

	public Material LightMaterial;
	public Material LightOutlineMaterial;

	Material standardMaterial;
	Material outlineMaterial;

	public void SetPlayer(int playerID)
	{

		// change owner ship!!
		if(playerID == 2)
		{
			if(Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Light))
			{
				SetChessSetMaterial(ChessSetMaterial.Dark);
			}
			else
			{
				SetChessSetMaterial(ChessSetMaterial.Light);
			}
		}
		else
		{
			SetChessSetMaterial(Profile.Instance.GetChessSetMaterial());
		}

	}

	public void SetChessSetMaterial(ChessSetMaterial chessSetMaterial)
	{
		switch (chessSetMaterial) {
		case ChessSetMaterial.Dark:
			standardMaterial = DarkMaterial;
			outlineMaterial = DarkOutlineMaterial;
			break;
		case ChessSetMaterial.Light:
			standardMaterial = LightMaterial;
			outlineMaterial = LightOutlineMaterial;
			break;
		}

		SetMaterial(standardMaterial);
	}

	public void UseStandardMaterial()
	{
		SetMaterial(standardMaterial);
	}


	public void UseOutlineMaterial()
	{
		SetMaterial(outlineMaterial);
	}


	public void UseOutlineMaterial(Color outlineColor, float outlineSize)
	{
		// The colour and width are written into the outlineMaterial object itself, so they carry
		// over to later calls of UseOutlineMaterial() without arguments.
		outlineMaterial.SetColor("_OutlineColor", outlineColor);
		outlineMaterial.SetFloat("_Outline", outlineSize);
		SetMaterial(outlineMaterial);
	}


	void SetMaterial(Material mat)
	{
		if(renderer)
		{
			renderer.material = mat;
		}

		foreach (Transform child in transform) 
		{
			if (child.renderer)
			{
				child.renderer.material = mat;
			}
		}
	}
	
}
