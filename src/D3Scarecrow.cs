/*
 * Configures Granary scenario 4 on a 7 by 6 board, won by capturing the boss at (3,5), with King
 * and Rook specials enabled for player 1. Player 1 places pieces on rows 0 and 1, and player 2
 * holds rows 4 and 5 around the empty boss square.
 */
using UnityEngine;

public class D3Scarecrow : Scenario
{
	protected override void InitializeVariables()
	{
		CurrentSceneName = SceneName.Granary;
		CurrentScenarioID = 4;
		UnlocksSceneName = SceneName.Granary;
		UnlocksScenarioID = 4;
		
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;
		sizeX = 7;
		sizeY = 6;
		specialWinCondition = SpecialWinCondition.CaptureBoss;
		specialFailCondition = SpecialFailCondition.None;
		suppressWinConditionMessage = true;
		dropEnemyPiecesFirst = false;
		isMissionScenario = true;
		
		surveyQuestionID = 9;
		
		// hero pieces
		SetSpecialAbilityAvailable(1, PieceType.King, true);
		SetSpecialAbilityAvailable(1, PieceType.Rook, true);
		
		// hero back rank
		AddPiece(PieceType.Pawn, 0, 0, 1);
		AddPiece(PieceType.Pawn, 1, 0, 1);
		AddPiece(PieceType.Bishop, 2, 0, 1);
		AddPiece(PieceType.King, 3, 0, 1);
		AddPiece(PieceType.Queen, 4, 0, 1);
		AddPiece(PieceType.Pawn, 5, 0, 1);
		AddPiece(PieceType.Pawn, 6, 0, 1);
		AddPiece(PieceType.Knight, 0, 1, 1);
		AddPiece(PieceType.Knight, 1, 1, 1);
		// This Pawn stands directly in front of the King at (3,0); columns 2 and 4 are left open
		// on row 1.
		AddPiece(PieceType.Pawn, 3, 1, 1);
		AddPiece(PieceType.Knight, 5, 1, 1);
		AddPiece(PieceType.Knight, 6, 1, 1);
		
		// enemy back rank (minus the boss)
		AddPiece(PieceType.Pawn, 0, 5, 2);
		AddPiece(PieceType.Pawn, 1, 5, 2);
		
		AddPiece(PieceType.Knight, 2, 4, 2);
		AddPiece(PieceType.Pawn, 3, 4, 2);
		AddPiece(PieceType.Knight, 4, 4, 2);
		
		// The Rooks at (2,5) and (4,5) flank the boss square (3,5) on its row.
		AddPiece(PieceType.Rook, 2, 5, 2);
		AddPiece(PieceType.Rook, 4, 5, 2);
		
		AddPiece(PieceType.Pawn, 5, 5, 2);
		AddPiece(PieceType.Pawn, 6, 5, 2);
		
		bossPieceX = 3;
		bossPieceY = 5;
	}
}
