/*
 * Sets up a 5 by 7 test board that reuses Castle3's scene and scenario numbers. The King on 2,3
 * and seven pieces with the same last argument 1 on columns 0 and 4 face one Rook with last
 * argument 2.
 */
using UnityEngine;

public class DebugCheckOrthogonalYNeg : Scenario {
	
	public DebugCheckOrthogonalYNeg () {
		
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
		
		AddPiece( PieceType.Rook, 4, 2, 1 );
		AddPiece( PieceType.Rook, 4, 4, 1 );
		
		AddPiece( PieceType.Bishop, 0, 2, 1 );
		AddPiece( PieceType.Bishop, 0, 1, 1 );
		
		AddPiece( PieceType.Knight, 4, 3, 1 );
		
		AddPiece( PieceType.Queen, 0, 3, 1 );
		AddPiece( PieceType.Queen, 0, 4, 1 );
		
		// The Rook on 2,0 shares column 2 with the King at a lower y, and 2,1 and 2,2 between them
		// are empty.
		AddPiece( PieceType.Rook, 2, 0, 2 );
	}
}
