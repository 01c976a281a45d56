/*
 * Configures a 5 by 5 scenario won through SpecialWinCondition.ReachHomeRow, with the win
 * condition message left on, that unlocks scenario 4. It places one King with three Pawns in front
 * of it and seven Pawns with last argument 2, then shows one message about the camera.
 */
using UnityEngine;

public class Castle3 : Scenario {
	
	public Castle3 () {
		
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
		
		specialWinCondition = SpecialWinCondition.ReachHomeRow;
		specialFailCondition = SpecialFailCondition.None;
		suppressWinConditionMessage = false;
		
		dropEnemyPiecesFirst = false;
		
		isMissionScenario = true;
		surveyQuestionID = 2;
		
		AddPiece( PieceType.King, 2, 0, 1 );
		AddPiece( PieceType.Pawn, 1, 1, 1 );
		AddPiece( PieceType.Pawn, 2, 1, 1 );
		AddPiece( PieceType.Pawn, 3, 1, 1 );
		// Rows 3 and 4 are the last two rows of a board with sizeY 5, so these Pawns start on the
		// side opposite the King on row 0.
		AddPiece( PieceType.Pawn, 0, 4, 2 );
		AddPiece( PieceType.Pawn, 1, 4, 2 );
		AddPiece( PieceType.Pawn, 2, 4, 2 );
		AddPiece( PieceType.Pawn, 3, 4, 2 );
		AddPiece( PieceType.Pawn, 4, 4, 2 );
		AddPiece( PieceType.Pawn, 1, 3, 2 );
		AddPiece( PieceType.Pawn, 3, 3, 2 );

		int messageInt = 0;
		
		GameObject flashMessage;
		flashMessage = (GameObject)Instantiate (scenarioObjects.InstructionalMessage);
		flashMessage.GetComponent <InstructionalMessage>().SetMessage ("Click the ground to spin the camera.", messageInt++);
		flashMessage.GetComponent <InstructionalMessage>().WaitForPlayerToActivate (1);
		flashMessage.GetComponent <InstructionalMessage>().WaitForOK ();
	}
}
