/*
 * Sets up a 5 by 5 test board won by SpecialWinCondition.Checkmate that reuses Castle3's scene and
 * scenario numbers. A King with last argument 2 on 2,3 sits inside four Pawns of its side, and
 * AddScheduledMoves gives the commander one move.
 */
using UnityEngine;

public class DebugCheckmateWin : Scenario {
	
	public DebugCheckmateWin () {
		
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
		
		specialWinCondition = SpecialWinCondition.Checkmate;
		specialFailCondition = SpecialFailCondition.None;
		suppressWinConditionMessage = true;
		
		dropEnemyPiecesFirst = false;
		
		isMissionScenario = true;
		surveyQuestionID = 2;
		
		AddPiece( PieceType.King, 0, 0, 1 );
		
		AddPiece( PieceType.Pawn, 3, 1, 1 );

		AddPiece( PieceType.Queen, 1, 0, 1 );
		
		AddPiece( PieceType.King, 2, 3, 2 );
		
		AddPiece( PieceType.Rook, 1, 4, 2 );
		AddPiece( PieceType.Queen, 3, 4, 2 );
		
		AddPiece( PieceType.Pawn, 1, 2, 2 );
		AddPiece( PieceType.Pawn, 3, 2, 2 );
		AddPiece( PieceType.Pawn, 1, 3, 2 );
		AddPiece( PieceType.Pawn, 3, 3, 2 );
		
		AddPiece( PieceType.Bishop, 4, 0, 2 );

	}
	
	protected override void AddScheduledMoves () {
		// The move starts on 1,4, where the Rook is placed, and ends on 2,4, the square above the
		// King on 2,3.
		commander.AddScheduledMove ( 1, 4, 2, 4 );
	}
}
