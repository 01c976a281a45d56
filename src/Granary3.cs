/*
 * Defines Granary scenario 3 on a 7 by 6 board, which unlocks Granary 4. Enrage is available and
 * three raised squares sit under specific Pawns. InitializeVariables sets the flags and places
 * sixteen pieces, and no instructional message is queued.
 */
using UnityEngine;

public class Granary3 : Scenario {

    public Granary3()
    {
    }


    protected override void InitializeVariables()
    {
        CurrentSceneName = SceneName.Granary;
        CurrentScenarioID = 3;
        UnlocksSceneName = SceneName.Granary;
        UnlocksScenarioID = 4;
        profileHeroPieceOnStart = PieceType.None;
        profileEnemyPieceOnStart = PieceType.None;
        sizeX = 7;
        sizeY = 6;
        specialWinCondition = SpecialWinCondition.None;
        specialFailCondition = SpecialFailCondition.None;
        dropEnemyPiecesFirst = false;
        isMissionScenario = true;
        allowPlayerKingToMoveIntoCheck = true;
        isExecuteButtonEnabled = true;

        SetSpecialAbilityAvailable(1, PieceType.King, true);
        SetSpecialAbilityAvailable(1, PieceType.Rook, true);

        spells.UnlockSpell(MagicSpell.Enrage);

        dialogStartText = "Granary 3";
        dialogEndText = "You win!";


        // Group 1 puts Bishops in the corners (0,0) and (6,0) and Rooks at (1,0) and (5,0). This
        // leaves (2,0) and (4,0) empty on either side of the King.
        AddPiece(PieceType.Bishop, 0, 0, 1);
        AddPiece(PieceType.Rook, 1, 0, 1);
        AddPiece(PieceType.King, 3, 0, 1);
        AddPiece(PieceType.Rook, 5, 0, 1);
        AddPiece(PieceType.Bishop, 6, 0, 1);
        AddPiece(PieceType.Pawn, 2, 1, 1);
        AddPiece(PieceType.Pawn, 3, 1, 1);
        AddPiece(PieceType.Pawn, 4, 1, 1);
        AddPiece(PieceType.Pawn, 1, 3, 2);
        AddPiece(PieceType.Knight, 3, 3, 2);
        AddPiece(PieceType.Pawn, 5, 3, 2);
        AddPiece(PieceType.Bishop, 2, 4, 2);
        AddPiece(PieceType.Bishop, 4, 4, 2);
        AddPiece(PieceType.Bishop, 1, 5, 2);
        AddPiece(PieceType.Rook, 3, 5, 2);
        AddPiece(PieceType.Bishop, 5, 5, 2);


    }

    /// <summary>
    /// Each raised square holds a starting Pawn: (3,1) holds the group-1 Pawn in front of the King,
    /// and (1,3) and (5,3) hold the two group-2 Pawns. The neighbouring Pawn squares (2,1) and
    /// (4,1) stay low.
    /// </summary>
    public override bool IsBoardSpaceHigh(int x, int y)
    {
        if (x == 3 && y == 1)
            return true;
        
        if (x == 1 && y == 3)
            return true;
        if (x == 5 && y == 3)
            return true;
        

        return false;
    }
}
