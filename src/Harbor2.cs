/*
 * Defines Harbor scenario 2 on a 5 by 7 board, which unlocks Harbor 3, and lets the King move into
 * check. It queues two messages whose text includes the name returned by
 * Profile.Instance.GetKingName(). Flags come first, then the pieces, then the messages in
 * display-index order.
 */
using UnityEngine;

public class Harbor2 : Scenario {

    public Harbor2()
    {
    }


    protected override void InitializeVariables()
    {
        CurrentSceneName = SceneName.Harbor;
        CurrentScenarioID = 2;
        UnlocksSceneName = SceneName.Harbor;
        UnlocksScenarioID = 3;
        profileHeroPieceOnStart = PieceType.None;
        profileEnemyPieceOnStart = PieceType.None;
        sizeX = 5;
        sizeY = 7;
        specialWinCondition = SpecialWinCondition.None;
        specialFailCondition = SpecialFailCondition.None;
        dropEnemyPiecesFirst = false;
        isMissionScenario = true;
        isExecuteButtonEnabled = true;
        surveyQuestionID = 8;
        // Set to true, which matches the second message telling the player the King can move into
        // check.
        allowPlayerKingToMoveIntoCheck = true;

        SetSpecialAbilityAvailable(1, PieceType.Rook, true);

        dialogStartText = "One day, the King emerged\nfrom his castle, only to find\nhis courtyard...    empty!\nWhen enemy Pawns came\nthrough the gate, he\ndecided to take action!";
        dialogEndText = "As the knocked-out Pawns\ncame to, their color changed.\nThey had been under the\ncontrol of a mysterious force!\nWhat was going on?\nThe King pledged to find out!";


        AddPiece(PieceType.Pawn, 4, 0, 1);
        AddPiece(PieceType.Rook, 0, 0, 1);
        AddPiece(PieceType.King, 4, 1, 1);        
        AddPiece(PieceType.Bishop, 3, 1, 1);

        // Two group-2 pieces use sizeY - 1, which is 6 here, putting the Bishop and Rook on the
        // last row. The Pawn at (3,2) starts right next to the group-1 Bishop at (3,1).
        AddPiece(PieceType.Pawn, 3, 2, 2);        
        AddPiece(PieceType.Bishop, 4, sizeY - 1, 2);
        AddPiece(PieceType.Rook, 3, sizeY - 1, 2);
        AddPiece(PieceType.Knight, 1, 3, 2);


        int instructionalMessageNum = 0;
        GameObject instructionalMessage;
        instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
        // The King's name is read from the profile when this text is built during setup. The
        // counter passes 0 here and 1 to the next message.
        instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Beware! The " + Profile.Instance.GetKingName() + " is disoriented!", instructionalMessageNum++);
        instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK();


        instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
        instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("The " + Profile.Instance.GetKingName() + " can move into check!", instructionalMessageNum++);
        instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK();

    }

}
