/*
 * Sets up an 8 by 8 board in the standard chess starting layout for two sides, won by
 * SpecialWinCondition.CaptureKing and with the abilities menu shown. It sets no scene or scenario
 * numbers.
 */
using UnityEngine;

public class Scenario2P : Scenario {
	
	public Scenario2P () {
		
	}
	
	protected override void InitializeVariables () {
		
		sizeX = 8;
		sizeY = 8;
		
		specialWinCondition = SpecialWinCondition.CaptureKing;
		showAbilitiesMenu = true;
		
		AddPiece( PieceType.Pawn, 0, 1, 1 );
		AddPiece( PieceType.Pawn, 1, 1, 1 );
		AddPiece( PieceType.Pawn, 2, 1, 1 );
		AddPiece( PieceType.Pawn, 3, 1, 1 );
		AddPiece( PieceType.Pawn, 4, 1, 1 );
		AddPiece( PieceType.Pawn, 5, 1, 1 );
		AddPiece( PieceType.Pawn, 6, 1, 1 );
		AddPiece( PieceType.Pawn, 7, 1, 1 );
		
		// sizeY must be set before these lines. With sizeY 8, sizeY-2 puts the second side's Pawns
		// on row 6 and sizeY-1 puts its back row on row 7, while the x values 0 to 7 stay fixed
		// and match a sizeX of 8.
		AddPiece( PieceType.Pawn, 0, sizeY-2, 2 );
		AddPiece( PieceType.Pawn, 1, sizeY-2, 2 );
		AddPiece( PieceType.Pawn, 2, sizeY-2, 2 );
		AddPiece( PieceType.Pawn, 3, sizeY-2, 2 );
		AddPiece( PieceType.Pawn, 4, sizeY-2, 2 );
		AddPiece( PieceType.Pawn, 5, sizeY-2, 2 );
		AddPiece( PieceType.Pawn, 6, sizeY-2, 2 );
		AddPiece( PieceType.Pawn, 7, sizeY-2, 2 );
		
		AddPiece( PieceType.Rook, 0, 0, 1 );
		AddPiece( PieceType.Knight, 1, 0, 1 );
		AddPiece( PieceType.Bishop, 2, 0, 1 );
		AddPiece( PieceType.Queen, 3, 0, 1 );
		AddPiece( PieceType.King, 4, 0, 1 );
		AddPiece( PieceType.Bishop, 5, 0, 1 );
		AddPiece( PieceType.Knight, 6, 0, 1 );
		AddPiece( PieceType.Rook, 7, 0, 1 );
		
		AddPiece( PieceType.Rook, 0, sizeY-1, 2 );
		AddPiece( PieceType.Knight, 1, sizeY-1, 2 );
		AddPiece( PieceType.Bishop, 2, sizeY-1, 2 );
		AddPiece( PieceType.Queen, 3, sizeY-1, 2 );
		AddPiece( PieceType.King, 4, sizeY-1, 2 );
		AddPiece( PieceType.Bishop, 5, sizeY-1, 2 );
		AddPiece( PieceType.Knight, 6, sizeY-1, 2 );
		AddPiece( PieceType.Rook, 7, sizeY-1, 2 );
	}
}
