/*
 * Defines Harbor scenario 1 on a 5 by 7 board, which unlocks Harbor 2. It enables the Rook ability
 * for group 1, places both sides' pieces and creates a camera hint message last.
 */
using UnityEngine;

public class Harbor1 : Scenario {

    public Harbor1()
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
        isExecuteButtonEnabled = true;

		SetSpecialAbilityAvailable(1, PieceType.Rook, true);

        dialogStartText = "Start";
        dialogEndText = "You win!";


        // Group 1 keeps its Rooks in the two corners of row 0. Its King at (2,1) is boxed in by
        // Pawns at (1,1), (3,1) and (2,2).
        AddPiece(PieceType.Rook, 0, 0, 1);
        AddPiece(PieceType.Rook, 4, 0, 1);
        AddPiece(PieceType.King, 2, 1, 1);
        AddPiece(PieceType.Pawn, 1, 1, 1);
        AddPiece(PieceType.Pawn, 3, 1, 1);
        AddPiece(PieceType.Pawn, 2, 2, 1);

        AddPiece(PieceType.Pawn, 0, 5, 2);
        AddPiece(PieceType.Pawn, 3, 5, 2);
        AddPiece(PieceType.Knight, 2, 4, 2);
        AddPiece(PieceType.Rook, 2, 6, 2);
        AddPiece(PieceType.Bishop, 4, 5, 2);
        AddPiece(PieceType.Bishop, 1, 5, 2);


        showBoardPieces = true;

        int instructionalMessageNum = 0;
        GameObject instructionalMessage;
        instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
        instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Click the ground to spin the camera.", instructionalMessageNum++);
        // This message gets WaitForPlayerToActivate(1) before WaitForOK, whereas the messages in
        // Harbor2 and Harbor3 only call WaitForOK.
        instructionalMessage.GetComponent<InstructionalMessage>().WaitForPlayerToActivate(1);
        instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK();

    }

}
