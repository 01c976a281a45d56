/*
 * Sets up a 5 by 7 Harbor board that shares Harbor1's scenario and unlock numbers. Group 1 starts
 * on rows 0 and 1 and group 2 on row 6, and IsBoardSpaceHigh raises row 4 between them.
 */
using UnityEngine;

public class DevHighSpaces : Scenario {

    public DevHighSpaces()
    {
    }


    protected override void InitializeVariables()
    {
        CurrentSceneName = SceneName.Harbor;
        CurrentScenarioID = 1;
        UnlocksSceneName = SceneName.Harbor;
        UnlocksScenarioID = 2;
        profileHeroPieceOnStart = PieceType.None;
        profileEnemyPieceOnStart = PieceType.None;
        sizeX = 5;
        sizeY = 7;
        specialWinCondition = SpecialWinCondition.None;
        specialFailCondition = SpecialFailCondition.None;
        dropEnemyPiecesFirst = false;
        isMissionScenario = true;


        SetSpecialAbilityAvailable(1, PieceType.Rook, true);
        SetSpecialAbilityAvailable(1, PieceType.King, true);

        dialogStartText = "Start";
        dialogEndText = "You win!";


        // Group 1 fills row 1 across all five columns, with Pawns at (2,0) and (4,0) behind the
        // King and the Rook.
        AddPiece(PieceType.Queen, 0, 1, 1);
        AddPiece(PieceType.Bishop, 1, 1, 1);
        AddPiece(PieceType.King, 2, 1, 1);
        AddPiece(PieceType.Knight, 3, 1, 1);
        AddPiece(PieceType.Rook, 4, 1, 1);
        AddPiece(PieceType.Pawn, 2, 0, 1);
        AddPiece(PieceType.Pawn, 4, 0, 1);

        AddPiece(PieceType.Rook, 0, 6, 2);
        AddPiece(PieceType.Knight, 1, 6, 2);
        AddPiece(PieceType.Bishop, 2, 6, 2);
        AddPiece(PieceType.Queen, 3, 6, 2);
        AddPiece(PieceType.Pawn, 4, 6, 2);

        showBoardPieces = true;
    }

    /// <summary>
    /// Raises every column of row 4, which is five squares because sizeX is 5. Any straight column
    /// path from row 6 down to row 1 therefore includes a raised square. For example, (2,4) returns
    /// true and (2,3) returns false.
    /// </summary>
    public override bool IsBoardSpaceHigh(int x, int y)
    {
        if (x == 0 && y == 4)
            return true;
        if (x == 1 && y == 4)
            return true;
        if (x == 2 && y == 4)
            return true;
        if (x == 3 && y == 4)
            return true;
        if (x == 4 && y == 4)
            return true;
        return false;
    }
}
