/*
 * Configures Granary scenario 1, which unlocks scenario 2, on a 7 by 6 board. A player-1 King and
 * Bishop face a single player-2 Pawn, and special abilities are enabled for player 1's King and
 * Rook types.
 */
using UnityEngine;

public class B3PawnCapBishop : Scenario
{
	protected override void InitializeVariables()
	{
		CurrentSceneName = SceneName.Granary;
		CurrentScenarioID = 1;
		
		UnlocksSceneName = SceneName.Granary;
		UnlocksScenarioID = 2;
		
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;
		
		sizeX = 7;
		sizeY = 6;
		
		specialWinCondition = SpecialWinCondition.None;
		specialFailCondition = SpecialFailCondition.None;
		dropEnemyPiecesFirst = false;
		isMissionScenario = true;
		
		SetSpecialAbilityAvailable(1, PieceType.King, true);
		SetSpecialAbilityAvailable(1, PieceType.Rook, true);
		
		dialogStartText = "Granary 1";
		dialogEndText = "You win!";
		
		AddPiece(PieceType.King, 6, 0, 1);
		
		AddPiece(PieceType.Bishop, 3, 1, 1);
		
		AddPiece(PieceType.Pawn, 2, 2, 2);
		
		suppressWinConditionMessage = true;
	}
}
