/*
 * Sets up a 5 by 5 test board that reuses Castle3's scene and scenario numbers and has no special
 * win condition. Nine pieces with last argument 1 surround the King on 0,0 and face a single Queen
 * with last argument 2.
 */
using UnityEngine;

public class DebugCheck : Scenario {
	
	public DebugCheck () {
		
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

		AddPiece( PieceType.King, 0, 0, 1 );

		AddPiece( PieceType.Rook, 1, 4, 1 );
		AddPiece( PieceType.Rook, 2, 0, 1 );

		AddPiece( PieceType.Bishop, 4, 4, 1 );
		AddPiece( PieceType.Bishop, 0, 2, 1 );

		AddPiece( PieceType.Knight, 0, 3, 1 );
		
		AddPiece( PieceType.Pawn, 1, 0, 1 );
		AddPiece( PieceType.Pawn, 3, 1, 1 );

		AddPiece( PieceType.Queen, 0, 1, 1 );
		AddPiece( PieceType.Queen, 4, 2, 1 );

		// 2,2 lies on the King's diagonal two steps from 0,0, and the square 1,1 between them is
		// left empty.
		AddPiece( PieceType.Queen, 2, 2, 2 );

	}
}
