/*
 * Sets up a 5 by 7 test board that reuses Castle3's scene and scenario numbers. A King on 2,3 with
 * last argument 1 faces two Rooks with last argument 2 on 0,3 and 4,3.
 */
using UnityEngine;

public class DebugCheckOrthogonalX : Scenario {
	
	public DebugCheckOrthogonalX () {
		
	}
	
	protected override void InitializeVariables () {
		
		CurrentSceneName = SceneName.Castle;
		CurrentScenarioID = 3;
		
		UnlocksSceneName = SceneName.Castle;
		UnlocksScenarioID = 4;
		
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;
		
		sizeX = 5;
		sizeY = 7;
		
		specialWinCondition = SpecialWinCondition.None;
		specialFailCondition = SpecialFailCondition.None;
		suppressWinConditionMessage = true;
		
		dropEnemyPiecesFirst = false;
		
		isMissionScenario = true;
		surveyQuestionID = 2;

		AddPiece( PieceType.King, 2, 3, 1 );
		
		AddPiece( PieceType.Rook, 1, 0, 1 );
		AddPiece( PieceType.Rook, 3, 0, 1 );
		
		AddPiece( PieceType.Bishop, 0, 4, 1 );
		AddPiece( PieceType.Bishop, 4, 4, 1 );
		
		AddPiece( PieceType.Knight, 2, 5, 1 );
		
		AddPiece( PieceType.Queen, 1, 6, 1 );
		AddPiece( PieceType.Queen, 3, 6, 1 );
		
		// Both Rooks share row 3 with the King, and the squares 1,3 and 3,3 between them are left
		// empty.
		AddPiece( PieceType.Rook, 0, 3, 2 );
		AddPiece( PieceType.Rook, 4, 3, 2 );
	}
}
