/*
 * Defines Granary scenario 4 on a 7 by 6 board with Enrage and Upgrade unlocked, start and end
 * story dialogs, two instructional messages and raised squares on rows 2 and 3. None of the
 * group-2 placements is a King, and the two messages tell the player to capture every piece. The
 * flags are set first, then the spells, the dialog text, the pieces and finally the messages in
 * display order.
 */
using UnityEngine;

public class Granary4 : Scenario {

    public Granary4()
    {
    }


    protected override void InitializeVariables()
    {
        CurrentSceneName = SceneName.Granary;
        CurrentScenarioID = 4;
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
        suppressWinConditionMessage = true;
        surveyQuestionID = 9;

        SetSpecialAbilityAvailable(1, PieceType.King, true);
        SetSpecialAbilityAvailable(1, PieceType.Rook, true);

        spells.UnlockSpell(MagicSpell.Enrage);
        // Two spells are unlocked here, whereas Granary scenarios 1 to 3 unlock only Enrage.
        spells.UnlockSpell(MagicSpell.Upgrade);

        dialogStartText = "One day, the King emerged\nfrom his castle, only to find\nhis courtyard...    empty!\nWhen enemy Pawns came\nthrough the gate, he\ndecided to take action!";
        dialogEndText = "As the knocked-out Pawns\ncame to, their color changed.\nThey had been under the\ncontrol of a mysterious force!\nWhat was going on?\nThe King pledged to find out!";


        // Group 1 fills all seven columns of row 0 and puts a Knight, a Pawn and a Knight on row 1
        // in front of the Bishop, King and Queen.
        AddPiece(PieceType.Pawn, 0, 0, 1);
        AddPiece(PieceType.Pawn, 1, 0, 1);
        AddPiece(PieceType.Bishop, 2, 0, 1);
        AddPiece(PieceType.King, 3, 0, 1);
        AddPiece(PieceType.Queen, 4, 0, 1);
        AddPiece(PieceType.Pawn, 5, 0, 1);
        AddPiece(PieceType.Pawn, 6, 0, 1);
        AddPiece(PieceType.Knight, 2, 1, 1);
        AddPiece(PieceType.Pawn, 3, 1, 1);
        AddPiece(PieceType.Knight, 4, 1, 1);

        // Group 2 mirrors that shape on rows 5 and 4. Its Rooks at (2,5) and (4,5) stand where
        // group 1 has its Bishop and Queen, and its Rook at (3,4) faces the group-1 Pawn at (3,1).
        AddPiece(PieceType.Pawn, 0, 5, 2);
        AddPiece(PieceType.Pawn, 1, 5, 2);
        AddPiece(PieceType.Rook, 2, 5, 2);
        AddPiece(PieceType.Rook, 4, 5, 2);
        AddPiece(PieceType.Pawn, 5, 5, 2);
        AddPiece(PieceType.Pawn, 6, 5, 2);
        AddPiece(PieceType.Knight, 2, 4, 2);
        AddPiece(PieceType.Rook, 3, 4, 2);
        AddPiece(PieceType.Knight, 4, 4, 2);

        bossPieceX = 3;
        bossPieceY = 5;

        int instructionalMessageNum = 0;
        GameObject instructionalMessage;
        // Each message is a separate prefab copy. The post-incremented counter gives 0 to the
        // first message and 1 to the second, so each index matches its creation order.
        instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
        instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("You can't checkmate this King.", instructionalMessageNum++);
        instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK();

        instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
        instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("So capture all pieces to win!", instructionalMessageNum++);
        instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK();
    }

    /// <summary>
    /// Raises x = 1, 2, 4 and 5 on rows 2 and 3, eight squares in all, so columns 0, 3 and 6 stay
    /// low through the middle. For example, (2,3) returns true, while (3,2) and (6,2) return false.
    /// </summary>
    public override bool IsBoardSpaceHigh(int x, int y)
    {
        if (y == 2 || y == 3) {
            if (x == 1 || x == 2 || x == 4 || x == 5)
                return true;
        }
        return false;
    }
}
