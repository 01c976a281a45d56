/*
 * Sets up Harbor scenario 4 on a 5 by 7 board with a full two-row player-1 army. It lets the
 * player King move into check, enables the execute button and queues two instructional messages.
 * Demo profiles unlock Granary 1, others Mountain 1.
 */
using UnityEngine;

public class Harbor4 : Scenario
{
	protected override void InitializeVariables()
	{
		CurrentSceneName = SceneName.Harbor;
		CurrentScenarioID = 4;
		if (Profile.Instance.IsDemo())
		{
			UnlocksSceneName = SceneName.Granary;
			UnlocksScenarioID = 1;
		}
		else
		{
			UnlocksSceneName = SceneName.Mountain;
			UnlocksScenarioID = 1;
		}
		
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;
		sizeX = 5;
		sizeY = 7;
		specialWinCondition = SpecialWinCondition.None;
		specialFailCondition = SpecialFailCondition.None;
		dropEnemyPiecesFirst = false;
		isMissionScenario = true;
		isExecuteButtonEnabled = true;
		
		// hero pieces
		allowPlayerKingToMoveIntoCheck = true;
		suppressWinConditionMessage = true;
		SetSpecialAbilityAvailable(1, PieceType.King, true);
		SetSpecialAbilityAvailable(1, PieceType.Rook, true);
		
		// hero back rank
		AddPiece(PieceType.Rook, 0, 0, 1);
		AddPiece(PieceType.Bishop, 1, 0, 1);
		AddPiece(PieceType.King, 2, 0, 1);
		AddPiece(PieceType.Bishop, 3, 0, 1);
		AddPiece(PieceType.Rook, 4, 0, 1);
		
		// hero pawns
		AddPiece(PieceType.Pawn, 0, 1, 1);
		AddPiece(PieceType.Pawn, 1, 1, 1);
		AddPiece(PieceType.Pawn, 2, 1, 1);
		AddPiece(PieceType.Pawn, 3, 1, 1);
		AddPiece(PieceType.Pawn, 4, 1, 1);

		// enemy back rank (minus the boss)
		AddPiece(PieceType.Rook, 0, 5, 2);
		// This player-2 Pawn stands in column 2 at row 3, two rows in front of player 1's Pawn
		// row.
		AddPiece(PieceType.Pawn, 2, 3, 2);
		AddPiece(PieceType.Rook, 4, 5, 2);
		AddPiece(PieceType.Knight, 0, 6, 2);
		AddPiece(PieceType.Bishop, 1, 6, 2);
		// The boss square (2,6) lies between the Bishops at (1,6) and (3,6) and gets no AddPiece
		// call.
		bossPieceX = 2;
		bossPieceY = 6;
		AddPiece(PieceType.Bishop, 3, 6, 2);
		AddPiece(PieceType.Knight, 4, 6, 2);
		
		// Postfix increments pass index 0 to the first message and 1 to the second. Each message
		// is a separate instance of the InstructionalMessage prefab and waits for OK.
		int messageIndex = 0;
		GameObject messageObject = 
			(GameObject) Object.Instantiate(scenarioObjects.InstructionalMessage);
		messageObject.GetComponent<InstructionalMessage>().SetMessage
			("You can't checkmate this King.", messageIndex++);
		messageObject.GetComponent<InstructionalMessage>().WaitForOK();
		
		messageObject = 
			(GameObject) Object.Instantiate(scenarioObjects.InstructionalMessage);
		messageObject.GetComponent<InstructionalMessage>().SetMessage
			("So capture all pieces to win!", messageIndex++);
		messageObject.GetComponent<InstructionalMessage>().WaitForOK();
	}
}
