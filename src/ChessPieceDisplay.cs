/*
 * Displays a chess piece model as a spinning menu item. Awake moves it to the Menu layer, removes
 * its ChessPiece logic and measures the mesh. Start picks a material from the profile's chess set
 * and turns it a quarter turn, and Update keeps spinning it. ShowLeft, ShowRight and ShowInSlot
 * then place and scale it in menu space.
 */
using UnityEngine;

public class ChessPieceDisplay : MonoBehaviour 
{

	public PieceType pieceType;

	public Material DarkMaterial;
	public Material LightMaterial;

	float offsetY;
	float scale2D = 150f;

	void Awake()
	{
		gameObject.layer = LayerMask.NameToLayer("Menu");

		// remove chess piece logic we don't need...
		Destroy(GetComponent<ChessPiece>());

		Bounds chessPieceBounds = GetComponent<MeshFilter>().mesh.bounds;
		// Half the mesh depth, scaled to menu size, which ShowLeft and ShowRight subtract from a
		// height of 300; a mesh 2 units deep gives 150, so the piece sits at y 150.
		offsetY = (chessPieceBounds.size.z/2) * scale2D;
	}

	void Start () 
	{
		// A Dark profile gets DarkMaterial and a Light one gets LightMaterial; any other value
		// leaves the materials as they are.
		switch(Profile.Instance.GetChessSetMaterial())
		{
		case ChessSetMaterial.Dark:
			if(Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Dark))
			{
				SetMaterial(DarkMaterial);
			}
			else
			{
				SetMaterial(LightMaterial);
			}
			break;
		case ChessSetMaterial.Light:
			if(Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Dark))
			{
				SetMaterial(DarkMaterial);
			}
			else
			{
				SetMaterial(LightMaterial);
			}
			break;
		}


		transform.Rotate(Vector3.up * -90f);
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

	public void ShowLeft() 
	{


		renderer.material = GameObject.Find("BasePiece").GetComponent<BasePiece>().WhiteMaterial;
		transform.localScale = new Vector3(scale2D, scale2D, scale2D);
		transform.position = new Vector3(150f, (300f - offsetY), 0f);
	}
	
	public void ShowRight() 
	{
		renderer.material = GameObject.Find("BasePiece").GetComponent<BasePiece>().BlackMaterial;
		transform.localScale = new Vector3(scale2D, scale2D, scale2D);
		transform.position = new Vector3(650f, (300f - offsetY), 0f);
	}

	public void ShowInSlot(int slot) 
	{
		float slotspace = 100f;
		float beginX = 150f;
		float scale = 90f;

		transform.localScale = Vector3.one * scale;
		// Slots are 100 apart, starting half a slot left of 150: slot 0 sits at x 100 and slot 1
		// at x 200.
		transform.position = new Vector3(beginX + slotspace * slot - slotspace/2, 130f, 0f);
	}

	void Update () 
	{
		transform.Rotate(Vector3.up * Time.deltaTime * -25f);
	}
	
}
