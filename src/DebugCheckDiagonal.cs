/*
 * Sets up a 5 by 5 test board that reuses Castle3's scene and scenario numbers and holds only a
 * King on 1,1 and a Queen on 4,4. Both coordinates differ by 3, so the two pieces share an empty
 * diagonal.
 */
using UnityEngine;

public class DebugCheckDiagonal : Scenario {
	
	public DebugCheckDiagonal () {
		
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
		surveyQuestionID = 2;


		AddPiece( PieceType.King, 1, 1, 1 );
		
		AddPiece( PieceType.Queen, 4, 4, 2 );
	}
}
