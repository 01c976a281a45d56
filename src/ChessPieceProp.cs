/*
 * Colours a decorative piece for its owner when it wakes, and can add a Jumper. Player 1 gets the
 * profile's chess set material and player 2 the opposite one, so the two sides contrast; other IDs
 * leave the materials unchanged.
 */
using UnityEngine;

public class ChessPieceProp : MonoBehaviour
{
	public bool IsJumping;
	public int OwnedByPlayerID;

	public Material DarkMaterial;
	public Material LightMaterial;

	void Awake()
	{
		SetOwnedByPlayerID(OwnedByPlayerID);
		if(IsJumping) gameObject.AddComponent<Jumper>();
	}


	public void SetOwnedByPlayerID(int id)
	{
		switch (id) 
		{
		case 1:
			if(Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Dark))
			{
				SetMaterial(DarkMaterial);
			}
			else
			{
				SetMaterial(LightMaterial);
			}
			break;
		case 2:
			if(Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Dark))
			{
				SetMaterial(LightMaterial);
			}
			else
			{
				SetMaterial(DarkMaterial);
			}
			break;
		}
	}

	public void SetMaterial(Material newMaterial) 
	{
		if(renderer) 
		{
			renderer.material = newMaterial;
		}
		foreach (Transform child in transform) 
		{
			if (child.renderer) 
			{
				child.renderer.material = newMaterial;
			}
		}
	}
}
