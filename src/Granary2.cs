/*
 * Defines Granary scenario 2 on a 7 by 6 board, which unlocks Granary 3. Ten group-1 pieces start
 * on rows 0 and 1 and nine group-2 pieces on rows 3 to 5, with row 2 raised between them. A single
 * message about High Spaces is created after the pieces are placed, and IsBoardSpaceHigh supplies
 * the raised row.
 */
using UnityEngine;

public class Granary2 : Scenario {

    public Granary2()
    {
    }


    protected override void InitializeVariables()
    {
        CurrentSceneName = SceneName.Granary;
        CurrentScenarioID = 2;
        UnlocksSceneName = SceneName.Granary;
        UnlocksScenarioID = 3;
        profileHeroPieceOnStart = PieceType.None;
        profileEnemyPieceOnStart = PieceType.None;
        sizeX = 7;
        sizeY = 6;
        specialWinCondition = SpecialWinCondition.None;
        specialFailCondition = SpecialFailCondition.None;
        dropEnemyPiecesFirst = false;
        isMissionScenario = true;
        surveyQuestionID = 7;
        isExecuteButtonEnabled = true;
        suppressWinConditionMessage = true;

        SetSpecialAbilityAvailable(1, PieceType.King, true);
        SetSpecialAbilityAvailable(1, PieceType.Rook, true);

        spells.UnlockSpell(MagicSpell.Enrage);

        allowPlayerKingToMoveIntoCheck = true;

        dialogStartText = "Granary 2";
        dialogEndText = "You win!";


        AddPiece(PieceType.Rook, 1, 0, 1);
        AddPiece(PieceType.Knight, 2, 0, 1);
        AddPiece(PieceType.King, 3, 0, 1);
        AddPiece(PieceType.Knight, 4, 0, 1);
        AddPiece(PieceType.Rook, 5, 0, 1);
        AddPiece(PieceType.Pawn, 1, 1, 1);
        AddPiece(PieceType.Pawn, 2, 1, 1);
        AddPiece(PieceType.Pawn, 3, 1, 1);
        AddPiece(PieceType.Pawn, 4, 1, 1);
        AddPiece(PieceType.Pawn, 5, 1, 1);

        // The group-2 Rook at (3,3) starts right next to the raised row, facing the group-1 Pawn
        // line on row 1.
        AddPiece(PieceType.Rook, 3, 3, 2);
        AddPiece(PieceType.Bishop, 2, 4, 2);
        AddPiece(PieceType.Pawn, 3, 4, 2);
        AddPiece(PieceType.Bishop, 4, 4, 2);
        AddPiece(PieceType.Knight, 1, 5, 2);
        AddPiece(PieceType.Pawn, 2, 5, 2);
        AddPiece(PieceType.Queen, 3, 5, 2);
        AddPiece(PieceType.Pawn, 4, 5, 2);
        AddPiece(PieceType.Knight, 5, 5, 2);


        int instructionalMessageNum = 0;
        GameObject instructionalMessage;
        instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
        // The counter is post-incremented, so this file's only message gets index 0.
        instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("High Spaces slow down sliding pieces", instructionalMessageNum++);
        instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK();
    }

    /// <summary>
    /// The test depends on y alone, so every column of row 2 is raised, which is all seven squares
    /// for sizeX 7. For example, (0,2) and (6,2) return true, while (3,3) returns false.
    /// </summary>
    public override bool IsBoardSpaceHigh(int x, int y)
    {
        if (y == 2)
            return true;
        return false;
    }
}
