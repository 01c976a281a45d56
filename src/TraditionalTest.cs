/*
 * Places the standard chess starting position on an 8 by 8 board. No scene, scenario or unlock
 * numbers are assigned, and the win-condition message is suppressed. Group 1 takes rows 0 and 1,
 * and group 2 takes rows 7 and 6.
 */
using UnityEngine;

public class TraditionalTest : Scenario {

    public TraditionalTest()
    {
    }


    protected override void InitializeVariables()
    {
        profileHeroPieceOnStart = PieceType.None;
        profileEnemyPieceOnStart = PieceType.None;
        sizeX = 8;
        sizeY = 8;
        specialWinCondition = SpecialWinCondition.None;
        specialFailCondition = SpecialFailCondition.None;
        dropEnemyPiecesFirst = false;
        isMissionScenario = true;





        // The back rank, from x = 0, is Rook, Knight, Bishop, Queen, King, Bishop, Knight, Rook,
        // with eight Pawns on the next row.
        AddPiece(PieceType.Rook, 0, 0, 1);
        AddPiece(PieceType.Knight, 1, 0, 1);
        AddPiece(PieceType.Bishop, 2, 0, 1);
        AddPiece(PieceType.Queen, 3, 0, 1);
        AddPiece(PieceType.King, 4, 0, 1);
        AddPiece(PieceType.Bishop, 5, 0, 1);
        AddPiece(PieceType.Knight, 6, 0, 1);
        AddPiece(PieceType.Rook, 7, 0, 1);
        AddPiece(PieceType.Pawn, 0, 1, 1);
        AddPiece(PieceType.Pawn, 1, 1, 1);
        AddPiece(PieceType.Pawn, 2, 1, 1);
        AddPiece(PieceType.Pawn, 3, 1, 1);
        AddPiece(PieceType.Pawn, 4, 1, 1);
        AddPiece(PieceType.Pawn, 5, 1, 1);
        AddPiece(PieceType.Pawn, 6, 1, 1);
        AddPiece(PieceType.Pawn, 7, 1, 1);

        // Group 2 mirrors group 1 across the board, so both Queens are on column 3 and both Kings
        // on column 4.
        AddPiece(PieceType.Rook, 0, 7, 2);
        AddPiece(PieceType.Knight, 1, 7, 2);
        AddPiece(PieceType.Bishop, 2, 7, 2);
        AddPiece(PieceType.Queen, 3, 7, 2);
        AddPiece(PieceType.King, 4, 7, 2);
        AddPiece(PieceType.Bishop, 5, 7, 2);
        AddPiece(PieceType.Knight, 6, 7, 2);
        AddPiece(PieceType.Rook, 7, 7, 2);
        AddPiece(PieceType.Pawn, 0, 6, 2);
        AddPiece(PieceType.Pawn, 1, 6, 2);
        AddPiece(PieceType.Pawn, 2, 6, 2);
        AddPiece(PieceType.Pawn, 3, 6, 2);
        AddPiece(PieceType.Pawn, 4, 6, 2);
        AddPiece(PieceType.Pawn, 5, 6, 2);
        AddPiece(PieceType.Pawn, 6, 6, 2);
        AddPiece(PieceType.Pawn, 7, 6, 2);
        
        suppressWinConditionMessage = true;
    }

}
