/*
 * Sets up a guided 5 by 5 opening scenario. InitializeVariables fills in the scene and scenario
 * numbers, the scenario it unlocks, the board size and the win rules, then places four pieces with
 * AddPiece. It then queues seven InstructionalMessage objects, and each one is told which event,
 * OK press, activation or forced move it waits for. AddScheduledMoves gives the commander two
 * moves, and the second starts where the first ends.
 */
using UnityEngine;

public class Castle1 : Scenario {
	
	public Castle1 () {
		
	}
	
	protected override void InitializeVariables () {
		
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
		
		AddPiece( PieceType.King, 2, 0, 1 );
		AddPiece( PieceType.Pawn, 2, 1, 2 );
		AddPiece( PieceType.Pawn, 1, 4, 2 );
		AddPiece( PieceType.Pawn, 2, 3, 2 );

		suppressWinConditionMessage = true;
		
		// messageInt is passed and then incremented, so the seven messages get the indexes 0
		// through 6 in the order they are written; inserting a message in the middle shifts the
		// index of every message after it.
		int messageInt = 0;
		
		GameObject flashMessage;
		
		flashMessage = (GameObject)Instantiate (scenarioObjects.InstructionalMessage);
		flashMessage.GetComponent <InstructionalMessage>().SetMessage ("Select your King", messageInt++);
		flashMessage.GetComponent <InstructionalMessage>().WaitForEvent (PieceType.King, PieceEvent.Selected, 1);
		
		flashMessage = (GameObject)Instantiate (scenarioObjects.InstructionalMessage);
		flashMessage.GetComponent <InstructionalMessage>().SetMessage ("Capture the enemy Pawn", messageInt++);
		flashMessage.GetComponent <InstructionalMessage>().WaitForEvent (PieceType.Pawn, PieceEvent.Captured, 2, 2, 1);
		
		flashMessage = (GameObject)Instantiate (scenarioObjects.InstructionalMessage);
		flashMessage.GetComponent <InstructionalMessage>().SetMessage ("Pawns capture forward diagonally", messageInt++);
		flashMessage.GetComponent <InstructionalMessage>().WaitForPlayerToActivate (1);
		flashMessage.GetComponent <InstructionalMessage>().WaitForOK ();
		
		flashMessage = (GameObject)Instantiate (scenarioObjects.InstructionalMessage);
		flashMessage.GetComponent <InstructionalMessage>().SetMessage ("So don't capture this guy... not yet!", messageInt++);
		flashMessage.GetComponent <InstructionalMessage>().PointArrowAtXY ( 1, 2 );
		flashMessage.GetComponent <InstructionalMessage>().WaitForOK ();
		
		flashMessage = (GameObject)Instantiate (scenarioObjects.InstructionalMessage);
		flashMessage.GetComponent <InstructionalMessage>().SetMessage ("This Pawn is protecting him.", messageInt++);
		flashMessage.GetComponent <InstructionalMessage>().PointArrowAtXY ( 2, 3 );
		flashMessage.GetComponent <InstructionalMessage>().WaitForOK ();
		
		flashMessage = (GameObject)Instantiate (scenarioObjects.InstructionalMessage);
		flashMessage.GetComponent <InstructionalMessage>().SetMessage ("Move here and he'll be blocked!", messageInt++);
		// The forced move starts on 2,1, the square of the Pawn that the second message asks the
		// player to capture, and ends one row up on 2,2.
		flashMessage.GetComponent <InstructionalMessage>().ForcePieceAtXYToMoveToXY ( 2, 1, 2, 2 );
		
		flashMessage = (GameObject)Instantiate (scenarioObjects.InstructionalMessage);
		flashMessage.GetComponent <InstructionalMessage>().SetMessage ("Now capture them both to win!", messageInt++);
		flashMessage.GetComponent <InstructionalMessage>().WaitForPlayerToActivate (1);
		flashMessage.GetComponent <InstructionalMessage>().WaitForOK ();
	}
	
	protected override void AddScheduledMoves () {
		// The first move starts on 1,4, where a Pawn is placed above, and ends on 1,2, the square
		// the fourth message's arrow points at; the second move then continues from 1,2 to 1,1.
		commander.AddScheduledMove ( 1, 4, 1, 2 );
		commander.AddScheduledMove ( 1, 2, 1, 1 );
	}
}
