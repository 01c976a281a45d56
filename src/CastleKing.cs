/*
 * Configures Castle scenario 4 on a 5 by 5 board: player 1's King sits between four Pawns on row
 * 0, facing eight player-2 Pawns, with the boss square at (2,4). The scenario it unlocks depends
 * on whether the profile is a demo.
 */
using UnityEngine;

public class CastleKing : Scenario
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
		specialWinCondition = SpecialWinCondition.None;
		specialFailCondition = SpecialFailCondition.None;
		dropEnemyPiecesFirst = false;
		isMissionScenario = true;

		SetSpecialAbilityAvailable(1, PieceType.King, true);
		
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
		
		// Rows 2 to 4 leave column 2 empty, so nothing is placed between the King and the boss
		// square at (2,4).
		AddPiece(PieceType.Pawn, 0, 2, 2);
		AddPiece(PieceType.Pawn, 1, 2, 2);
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
