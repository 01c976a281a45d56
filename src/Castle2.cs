/*
 * Configures a 5 by 5 scenario that unlocks scenario 3 of the castle scene, places a King and four
 * Pawns, and shows one instructional message set to wait for OK.
 */
using UnityEngine;

public class Castle2 : Scenario {
	
	public Castle2 () {
		
	}
	
	protected override void InitializeVariables () {
		
		CurrentSceneName = SceneName.Castle;
		CurrentScenarioID = 2;
		
		UnlocksSceneName = SceneName.Castle;
		UnlocksScenarioID = 3;
		
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;
		
		sizeX = 5;
		sizeY = 5;
		
		specialWinCondition = SpecialWinCondition.None;
		specialFailCondition = SpecialFailCondition.None;
		
		dropEnemyPiecesFirst = false;
		
		isMissionScenario = true;
		
		// The King and the Pawn on 4,0 share the last argument 1, and the other three Pawns take
		// 2, as the Pawns placed in Castle1 do.
		AddPiece( PieceType.King, 2, 0, 1 );
		AddPiece( PieceType.Pawn, 4, 0, 1 );
		AddPiece( PieceType.Pawn, 3, 1, 2 );
		AddPiece( PieceType.Pawn, 4, 2, 2 );
		AddPiece( PieceType.Pawn, 4, 3, 2 );

		suppressWinConditionMessage = true;
		
		int messageInt = 0;
		
		GameObject flashMessage;
		
		flashMessage = (GameObject)Instantiate (scenarioObjects.InstructionalMessage);
		flashMessage.GetComponent <InstructionalMessage>().SetMessage ("You only lose if the King is captured.", messageInt++);
		flashMessage.GetComponent <InstructionalMessage>().WaitForOK ();
	}
}
