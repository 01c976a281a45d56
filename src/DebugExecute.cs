/*
 * Sets up a 5 by 5 test board that reuses Castle3's scene and scenario numbers, turns on the
 * execute button and lets the player's King move into check. A lone King faces two Queens placed
 * with PieceEffect.Sick.
 */
using UnityEngine;

public class DebugExecute : Scenario {
	
	public DebugExecute () {
		
	}
	
	protected override void InitializeVariables () {
		
		CurrentSceneName = SceneName.Castle;
		CurrentScenarioID = 3;
		
		UnlocksSceneName = SceneName.Castle;
		UnlocksScenarioID = 4;
		
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;
		
		sizeX = 5;
		sizeY = 5;
		
		specialWinCondition = SpecialWinCondition.None;
		specialFailCondition = SpecialFailCondition.None;
		suppressWinConditionMessage = true;
		
		dropEnemyPiecesFirst = false;
		
		isMissionScenario = true;
			
		allowPlayerKingToMoveIntoCheck = true;
			
		isExecuteButtonEnabled = true;

		AddPiece( PieceType.King, 2, 4, 1 );
		
		AddPiece( PieceType.Queen, 0, 0, 2, PieceEffect.Sick );
		AddPiece( PieceType.Queen, 1, 4, 2, PieceEffect.Sick );
	}
}
