/*
 * Sets up a 5 by 5 test board that reuses Castle3's scene and scenario numbers and has no special
 * win condition. It holds eight pieces: a King, three Pawns and a Bishop with last argument 1, and
 * a Bishop and two Pawns with last argument 2.
 */
using UnityEngine;

public class DebugDowngrade : Scenario {
	
	public DebugDowngrade () {
		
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
		
		AddPiece( PieceType.King, 2, 1, 1 );
		
		AddPiece( PieceType.Pawn, 2, 0, 1 );
		AddPiece( PieceType.Pawn, 4, 3, 1 );
		AddPiece( PieceType.Bishop, 1, 3, 1 );
		AddPiece( PieceType.Bishop, 2, 2, 2 );

		AddPiece( PieceType.Pawn, 0, 0, 1 );
		AddPiece( PieceType.Pawn, 4, 0, 2 );
		AddPiece( PieceType.Pawn, 4, 4, 2 );
	}
}
