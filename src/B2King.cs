/*
 * Sets up a 5 by 5 Castle mission with a King and three Pawns split between players 1 and 2, names
 * Castle scenario 2 as the one it unlocks, and queues two scripted moves for the commander.
 */
using UnityEngine;

public class B2King : Scenario
{	
	protected override void InitializeVariables()
	{
		CurrentSceneName = SceneName.Castle;
		CurrentScenarioID = 1;
		
		UnlocksSceneName = SceneName.Castle;
		UnlocksScenarioID = 2;
		
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;
		
		sizeX = 5;
		sizeY = 5;
		
		specialWinCondition = SpecialWinCondition.None;
		specialFailCondition = SpecialFailCondition.None;
		dropEnemyPiecesFirst = false;
		isMissionScenario = true;
		
		surveyQuestionID = 1;
		
		AddPiece(PieceType.King, 2, 1, 1);
		
		AddPiece(PieceType.Pawn, 2, 2, 2);
		
		AddPiece(PieceType.Pawn, 1, 4, 2);
		AddPiece(PieceType.Pawn, 3, 4, 2);
		
		suppressWinConditionMessage = true;
	}
	
	protected override void AddScheduledMoves()
	{
		// These calls run in this order; the first starts from (1,4), where a player-2 Pawn is
		// placed.
		commander.AddScheduledMove(1, 4, 1, 2);
		commander.AddScheduledMove(1, 2, 1, 1);
	}
}
