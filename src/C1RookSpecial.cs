/*
 * Builds an 8 by 8 Rook tutorial with five player-1 pieces against four player-2 pieces, enables
 * only the Rook special for player 1, and supplies two tutorial pages.
 */
using UnityEngine;

public class C1RookSpecial : Scenario
{
	protected override void InitializeVariables()
	{
		isTutorial = true;

		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;
		
		sizeX = 8;
		sizeY = 8;

		// The Rook at (3,1) has a player-1 Pawn directly at (3,2), the nearby Pawn the first page
		// refers to.
		AddPiece(PieceType.Rook, 3, 1, 1);
		AddPiece(PieceType.King, 2, 0, 1);
		AddPiece(PieceType.Pawn, 3, 2, 1);
		AddPiece(PieceType.Bishop, 1, 1, 1);
		AddPiece(PieceType.Queen, 1, 2, 1);

		AddPiece(PieceType.Rook, 3, 5, 2);
		AddPiece(PieceType.King, 4, 6, 2);
		AddPiece(PieceType.Knight, 1, 5, 2);
		AddPiece(PieceType.Pawn, 2, 6, 2);

		SetSpecialAbilityAvailable(1, PieceType.Rook, true);

		tutorialPieceType = PieceType.Rook;
		tutorialName = TutorialName.Rook;
		
		surveyQuestionID = 4;
		
		// page string
		pageStrings = new string[2];
		pageStrings[0] = "The Rook can launch\n" +
			"a nearby Pawn across\n" +
			"the board!";
		pageStrings[1] = "Now you're ready to rush\nthe Harbor!";
	}
}
