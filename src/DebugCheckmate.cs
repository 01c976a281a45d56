/*
 * Sets up a 5 by 5 test board that reuses Castle3's scene and scenario numbers, with a King on 2,1
 * boxed in by Pawns of its own side, facing a Pawn and a Queen with last argument 2. Two messages
 * have the player select the Queen and then force it from 4,1 to 3,0, and AddScheduledMoves gives
 * the commander one move.
 */
using UnityEngine;

public class DebugCheckmate : Scenario {
	
	public DebugCheckmate () {
		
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

		AddPiece( PieceType.Rook, 1, 0, 1 );
		AddPiece( PieceType.Queen, 4, 1, 1 );

		AddPiece( PieceType.Pawn, 1, 1, 1 );
		AddPiece( PieceType.Pawn, 3, 1, 1 );
		AddPiece( PieceType.Pawn, 1, 2, 1 );
		AddPiece( PieceType.Pawn, 3, 2, 1 );

		AddPiece( PieceType.Bishop, 4, 4, 1 );
		
		AddPiece( PieceType.Knight, 4, 0, 1 );
		
		AddPiece( PieceType.Pawn, 3, 3, 2 );

		AddPiece( PieceType.Queen, 1, 4, 2 );

		// messageInt gives the two messages the indexes 0 and 1.
		int messageInt = 0;
		
		GameObject flashMessage;
		flashMessage = (GameObject)Instantiate (scenarioObjects.InstructionalMessage);
		flashMessage.GetComponent <InstructionalMessage>().SetMessage ("Select your Queen", messageInt++);
		flashMessage.GetComponent <InstructionalMessage>().WaitForEvent (PieceType.Queen, PieceEvent.Selected, 1);
		
		flashMessage = (GameObject)Instantiate (scenarioObjects.InstructionalMessage);
		flashMessage.GetComponent <InstructionalMessage>().SetMessage ("Move here", messageInt++);
		flashMessage.GetComponent <InstructionalMessage>().ForcePieceAtXYToMoveToXY ( 4, 1, 3, 0 );

	}
	
	protected override void AddScheduledMoves () {
		// Moving from 1,4 to 2,4 puts the Queen with last argument 2 on column 2, the King's
		// column, where 2,2 and 2,3 are empty.
		commander.AddScheduledMove ( 1, 4, 2, 4 );
	}
}
