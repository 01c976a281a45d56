/*
 * Configures the last castle scenario, a 5 by 5 board won by SpecialWinCondition.Checkmate, with
 * start and end dialog text, a back row of five pieces facing nine Pawns, and a boss square; the
 * scene it unlocks depends on whether the profile reports a demo.
 */
using UnityEngine;

public class Castle4 : Scenario {
	
	public Castle4 () {
		
	}
	
	protected override void InitializeVariables () {
		
		CurrentSceneName = SceneName.Castle;
		CurrentScenarioID = 4;
		
		// Profile.Instance must exist when InitializeVariables runs; a demo unlocks Harbor
		// scenario 1 and any other profile unlocks Stables scenario 1.
		if ( Profile.Instance.IsDemo () ) {
			UnlocksSceneName = SceneName.Harbor;
			UnlocksScenarioID = 1;
		} else {
			UnlocksSceneName = SceneName.Stables;
			UnlocksScenarioID = 1;
		}
		
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;
		
		sizeX = 5;
		sizeY = 5;
		
		specialWinCondition = SpecialWinCondition.Checkmate;
		specialFailCondition = SpecialFailCondition.None;
		
		dropEnemyPiecesFirst = false;
		
		isMissionScenario = true;
		
		// The \n escapes split the start dialog into four lines.
		dialogStartText = "The King had scouted his Capital,\nand all of his army was gone.\nEven worse, a would-be King\nwanted his throne!";
		dialogEndText = "You win";
		
		AddPiece( PieceType.Knight, 0, 0, 1 );
		AddPiece( PieceType.Bishop, 1, 0, 1 );
		AddPiece( PieceType.King, 2, 0, 1 );
		AddPiece( PieceType.Rook, 3, 0, 1 );
		AddPiece( PieceType.Knight, 4, 0, 1 );
		
		AddPiece( PieceType.Pawn, 0, 2, 2 );
		AddPiece( PieceType.Pawn, 1, 2, 2 );
		AddPiece( PieceType.Pawn, 2, 2, 2 );
		AddPiece( PieceType.Pawn, 3, 2, 2 );
		AddPiece( PieceType.Pawn, 4, 2, 2 );
		AddPiece( PieceType.Pawn, 1, 3, 2 );
		AddPiece( PieceType.Pawn, 3, 3, 2 );
		AddPiece( PieceType.Pawn, 1, 4, 2 );
		AddPiece( PieceType.Pawn, 3, 4, 2 );
	
		bossPieceX = 2;
		bossPieceY = 4;
	}
}
