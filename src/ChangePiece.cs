/*
 * Builds a piece-choice menu in Start: a background scaled to 60%, then rook, knight, bishop,
 * queen and king display models in slots 1 to 5. Each model is parented to this object, so
 * CloseMenu destroys the whole menu. In a tutorial, only the queen gets the click handler.
 */
using UnityEngine;
using System.Collections;

public class ChangePiece : MonoBehaviour 
{
    // References
	
	public GameObject BishopDisplayPiece;
	public GameObject KingDisplayPiece;
	public GameObject KnightDisplayPiece;
	public GameObject PawnDisplayPiece;
	public GameObject QueenDisplayPiece;
	public GameObject RookDisplayPiece;

	public GameObject ChangePieceBackground;
	public GameObject MenuLight;
	
	private ArrayList pieceModels;
	
	private GameObject menuLight;
	
	/*------------------------------------------------------------------------------------------*
	| Name: Start
	| Description: Called after all Awake() methods.
	*------------------------------------------------------------------------------------------*/
	
	private void Start () 
	{   
		pieceModels = new ArrayList();

        // Start relies on an object named "Scenario" with a Scenario component, and reads from it
        // whether this is a tutorial.
        bool isTutorial = GameObject.Find("Scenario").GetComponent<Scenario>().IsTutorial();
		
		GameObject background = (GameObject)Instantiate(ChangePieceBackground);
		background.transform.localScale *= 0.6f;
		background.transform.parent = transform;
        
        GameObject rook = (GameObject)Instantiate(RookDisplayPiece);
        // Slot order sets the layout: rook 1, knight 2, bishop 3, queen 4, king 5.
        rook.GetComponent<ChessPieceDisplay>().ShowInSlot(1);
        if (!isTutorial)
        {
            rook.AddComponent<ChangePieceSelectModel>();
        }
        rook.transform.parent = transform;
        pieceModels.Add(rook);

        GameObject knight = (GameObject)Instantiate(KnightDisplayPiece);
        knight.GetComponent<ChessPieceDisplay>().ShowInSlot(2);
        if (!isTutorial)
        {
            knight.AddComponent<ChangePieceSelectModel>();
        }
        knight.transform.parent = transform;
        pieceModels.Add(knight);

        GameObject bishop = (GameObject)Instantiate(BishopDisplayPiece);
        bishop.GetComponent<ChessPieceDisplay>().ShowInSlot(3);
        if (!isTutorial)
        {
            bishop.AddComponent<ChangePieceSelectModel>();
        }
        bishop.transform.parent = transform;
        pieceModels.Add(bishop);

		GameObject queen = (GameObject)Instantiate(QueenDisplayPiece);
		queen.GetComponent<ChessPieceDisplay>().ShowInSlot(4);
		// The queen is always selectable, even in a tutorial.
		queen.AddComponent<ChangePieceSelectModel>();
		queen.transform.parent = transform;
		pieceModels.Add(queen);
		
		GameObject king = (GameObject)Instantiate(KingDisplayPiece);
		king.GetComponent<ChessPieceDisplay>().ShowInSlot(5);
        if (!isTutorial)
        {
            king.AddComponent<ChangePieceSelectModel>();
        }
        king.transform.parent = transform;
		pieceModels.Add(king);

		menuLight = (GameObject)Instantiate(MenuLight);
		menuLight.transform.parent = transform;
	}

	/// <summary>
	/// Destroying this object also destroys every child created in Start.
	/// </summary>
	public void CloseMenu()
	{
		Destroy(gameObject);
	}

	public void ButtonCancelTapped()
	{
		CloseMenu();
	}
}
