/*
 * Sets up Harbor scenario 4, a 5 by 7 board won by capturing the boss, with King and Rook specials
 * for player 1; demo profiles unlock Granary 1, others Mountain 1.
 */
using UnityEngine;

public class D2HarborKing : Scenario
{
	protected override void InitializeVariables()
	{
		CurrentSceneName = SceneName.Harbor;
		CurrentScenarioID = 4;
		if (Profile.Instance.IsDemo())
		{
			UnlocksSceneName = SceneName.Granary;
			UnlocksScenarioID = 1;
		}
		else
		{
			UnlocksSceneName = SceneName.Mountain;
			UnlocksScenarioID = 1;
		}
		
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;
		sizeX = 5;
		sizeY = 7;
		specialWinCondition = SpecialWinCondition.CaptureBoss;
		specialFailCondition = SpecialFailCondition.None;
		suppressWinConditionMessage = true;
		dropEnemyPiecesFirst = false;
		isMissionScenario = true;
		
		// hero pieces
		SetSpecialAbilityAvailable(1, PieceType.King, true);
		SetSpecialAbilityAvailable(1, PieceType.Rook, true);
		
		// hero back rank
		AddPiece(PieceType.Rook, 2, 0, 1);
		AddPiece(PieceType.King, 2, 1, 1);
		
		// Five player-1 Pawns fill row 4 across the full board width, two rows below the enemy
		// back row.
		AddPiece(PieceType.Pawn, 0, 4, 1);
		AddPiece(PieceType.Pawn, 1, 4, 1);
		AddPiece(PieceType.Pawn, 2, 4, 1);
		AddPiece(PieceType.Pawn, 3, 4, 1);
		AddPiece(PieceType.Pawn, 4, 4, 1);

		// enemy back rank (minus the boss)
		AddPiece(PieceType.Rook, 0, 6, 2);
		AddPiece(PieceType.Bishop, 1, 6, 2);
		AddPiece(PieceType.Bishop, 3, 6, 2);
		AddPiece(PieceType.Rook, 4, 6, 2);
		// (2,6) sits between the two Bishops and gets no AddPiece call.
		bossPieceX = 2;
		bossPieceY = 6;
	}
}
