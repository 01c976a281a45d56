/*
 * Defines Granary scenario 1 on a 7 by 6 board, where four group-1 pieces face eight group-2
 * pieces. The Enrage spell is unlocked and one instructional message is queued.
 * InitializeVariables runs in a fixed order: flags, then abilities and spells, then pieces, and
 * finally the message object.
 */
using UnityEngine;

public class Granary1 : Scenario {

    public Granary1()
    {
    }


    protected override void InitializeVariables()
    {
        CurrentSceneName = SceneName.Granary;
        CurrentScenarioID = 1;
        UnlocksSceneName = SceneName.Granary;
        UnlocksScenarioID = 2;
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

        dialogStartText = "Granary 1";
        dialogEndText = "You win!";


        // Group 1 has three Rooks around the King at (3,0). They face three Knights on row 4, and
        // a Queen flanked by four Pawns on row 5.
        AddPiece(PieceType.Rook, 2, 0, 1);
        AddPiece(PieceType.King, 3, 0, 1);
        AddPiece(PieceType.Rook, 4, 0, 1);
        AddPiece(PieceType.Rook, 3, 1, 1);

        AddPiece(PieceType.Knight, 2, 4, 2);
        AddPiece(PieceType.Knight, 3, 4, 2);
        AddPiece(PieceType.Knight, 4, 4, 2);
        AddPiece(PieceType.Pawn, 1, 5, 2);
        AddPiece(PieceType.Pawn, 2, 5, 2);
        AddPiece(PieceType.Queen, 3, 5, 2);
        AddPiece(PieceType.Pawn, 4, 5, 2);
        AddPiece(PieceType.Pawn, 5, 5, 2);

        int instructionalMessageNum = 0;
        GameObject instructionalMessage;
        // Each call creates a fresh copy of the InstructionalMessage prefab, configured through
        // its InstructionalMessage component. SetMessage receives 0 because the counter is
        // post-incremented.
        instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
        instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Remember: Enrage can even the odds!", instructionalMessageNum++);
        instructionalMessage.GetComponent<InstructionalMessage>().WaitForPlayerToActivate(1);
        instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK();

    }

}
