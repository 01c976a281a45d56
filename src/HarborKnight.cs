/*
 * Configures Harbor scenario 4 on a 5 by 7 board with intro and ending dialog, King and Rook
 * specials for player 1, and a boss square at (2,6). Demo profiles unlock Granary 1, others
 * Mountain 1. It also marks three board squares as high.
 */
using UnityEngine;

public class HarborKnight : Scenario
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
		
		suppressWinConditionMessage = true;
		sizeX = 5;
		sizeY = 7;
		specialWinCondition = SpecialWinCondition.None;
		specialFailCondition = SpecialFailCondition.None;
		dropEnemyPiecesFirst = false;
		isMissionScenario = true;
		
		SetSpecialAbilityAvailable(1, PieceType.King, true);
		SetSpecialAbilityAvailable(1, PieceType.Rook, true);

		dialogStartText = "One day, the King emerged\n" +
			"from his castle, only to find\n" +
			"his courtyard...    empty!\n" + 
			"When enemy Pawns came\n" +
			"through the gate, he\n" +
			"decided to take action!";
		dialogEndText = "As the knocked-out Pawns\n" +
			"came to, their color changed.\n" +
			"They had been under the\n" +
			"control of a mysterious force!\n" +
			"What was going on?\n" +
			"The King pledged to find out!";

		AddPiece(PieceType.King, 3, 0, 1);
		// The Knight starts on (2,4), one of the squares IsBoardSpaceHigh marks.
		AddPiece(PieceType.Knight, 2, 4, 1);
		
		AddPiece(PieceType.Pawn, 1, 2, 1);
		
		AddPiece(PieceType.Pawn, 3, 1, 1);
		AddPiece(PieceType.Pawn, 4, 5, 2);
		AddPiece(PieceType.Bishop, 1, 5, 2);
		AddPiece(PieceType.Rook, 2, 6, 2);
		
		bossPieceX = 2;
		bossPieceY = 6;
	}
	
	/// <summary>
	/// Returns true only for (2,4), (3,4) and (4,4) on row 4; (1,4) or any other square gives
	/// false.
	/// </summary>
	public override bool IsBoardSpaceHigh(int x, int y)
	{
		if (x == 4 && y == 4)
		{
			return true;
		}
		if (x == 3 && y == 4)
		{
			return true;
		}		
		
		if (x == 2 && y == 4)
		{
			return true;
		}
		return false;	
	}
}
