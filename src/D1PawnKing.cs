/*
 * Configures Castle scenario 4 on a 5 by 5 board, won by capturing the King. Player 1's King and
 * four Pawns on row 0 face nine player-2 Pawns, and the unlocked scenario depends on demo status.
 */
using UnityEngine;

public class D1PawnKing : Scenario
{
	protected override void InitializeVariables()
	{
		CurrentSceneName = SceneName.Castle;
		CurrentScenarioID = 4;
		
		// A demo profile unlocks Harbor 1; any other profile unlocks Stables 1.
		if (Profile.Instance.IsDemo())
		{
			UnlocksSceneName = SceneName.Harbor;
			UnlocksScenarioID = 1;
		}
		else
		{
			UnlocksSceneName = SceneName.Stables;
			UnlocksScenarioID = 1;
		}

		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;
		sizeX = 5;
		sizeY = 5;
		
		specialWinCondition = SpecialWinCondition.CaptureKing;
		specialFailCondition = SpecialFailCondition.None;
		suppressWinConditionMessage = true;
		
		dropEnemyPiecesFirst = false;
		isMissionScenario = true;
		
		dialogStartText = "The King had scouted his Capital,\n" +
			"and all of his army was gone.\n" +
			"Even worse, a would-be King\n" +
			"wanted his throne!";
		
		dialogEndText = "You win";
		
		// hero back rank
		AddPiece(PieceType.Pawn, 0, 0, 1);
		AddPiece(PieceType.Pawn, 1, 0, 1);
		AddPiece(PieceType.King, 2, 0, 1);
		AddPiece(PieceType.Pawn, 3, 0, 1);
		AddPiece(PieceType.Pawn, 4, 0, 1);
		
		// A full row of enemy Pawns at y 2 blocks column 2, and the boss square (2,4) gets no
		// AddPiece call.
		AddPiece(PieceType.Pawn, 0, 2, 2);
		AddPiece(PieceType.Pawn, 1, 2, 2);
		AddPiece(PieceType.Pawn, 2, 2, 2);
		AddPiece(PieceType.Pawn, 3, 2, 2);
		AddPiece(PieceType.Pawn, 4, 2, 2);
		AddPiece(PieceType.Pawn, 1, 3, 2);
		AddPiece(PieceType.Pawn, 3, 3, 2);
		AddPiece(PieceType.Pawn, 1, 4, 2);
		AddPiece(PieceType.Pawn, 3, 4, 2);
		
		bossPieceX = 2;
		bossPieceY = 4;
	}
}
