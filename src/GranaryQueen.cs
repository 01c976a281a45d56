/*
 * Configures Granary scenario 3, which unlocks scenario 4, on a 7 by 6 board with four pieces per
 * player. King and Rook specials and the Enrage spell are enabled before any piece is added.
 */
using UnityEngine;

public class GranaryQueen : Scenario
{	
	protected override void InitializeVariables()
	{
		CurrentSceneName = SceneName.Granary;
		CurrentScenarioID = 3;
		
		UnlocksSceneName = SceneName.Granary;
		UnlocksScenarioID = 4;
		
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
		spells.UnlockSpell(MagicSpell.Enrage);
		
		dialogStartText = "Granary 3";
		dialogEndText = "You win!";
		
		// Player 1 gets a Queen, King, Pawn and Rook; player 2 gets a Knight, Rook, Pawn and
		// Bishop.
		AddPiece(PieceType.Queen, 5, 1, 1);
		AddPiece(PieceType.King, 3, 0, 1);
		AddPiece(PieceType.Pawn, 1, 2, 1);
		AddPiece(PieceType.Rook, 6, 0, 1);
		
		AddPiece(PieceType.Knight, 1, 1, 2);
		AddPiece(PieceType.Rook, 3, 3, 2);
		AddPiece(PieceType.Pawn, 4, 2, 2);
		AddPiece(PieceType.Bishop, 5, 4, 2);
	}
}
