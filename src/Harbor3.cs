/*
 * Defines Harbor scenario 3 on a 5 by 7 board, which unlocks Harbor 4, with a HomeRow fail
 * condition. All five group-2 pieces start with the Sick effect, and one message points the player
 * to the Skip button.
 */
using UnityEngine;

public class Harbor3 : Scenario {

    public Harbor3()
    {
    }


    protected override void InitializeVariables()
    {
        CurrentSceneName = SceneName.Harbor;
        CurrentScenarioID = 3;
        UnlocksSceneName = SceneName.Harbor;
        UnlocksScenarioID = 4;
        profileHeroPieceOnStart = PieceType.None;
        profileEnemyPieceOnStart = PieceType.None;
        sizeX = 5;
        sizeY = 7;
        specialWinCondition = SpecialWinCondition.None;
        specialFailCondition = SpecialFailCondition.HomeRow;
        dropEnemyPiecesFirst = false;
        isMissionScenario = true;
        isExecuteButtonEnabled = true;
        // Explicitly set to false here, whereas Harbor2 sets it to true.
        allowPlayerKingToMoveIntoCheck = false;

        SetSpecialAbilityAvailable(1, PieceType.Rook, true);


        AddPiece(PieceType.Pawn, 1, 1, 1);
        AddPiece(PieceType.King, 2, 0, 1);
        AddPiece(PieceType.Pawn, 3, 1, 1);
        AddPiece(PieceType.Rook, 0, 0, 1);
        AddPiece(PieceType.Knight, 2, 1, 1);
        AddPiece(PieceType.Rook, 4, 0, 1);

        // The five-argument AddPiece overload attaches PieceEffect.Sick to each group-2 Knight and
        // Bishop. Group 1 uses the four-argument form, which passes no effect.
        AddPiece(PieceType.Knight, 0, 5, 2, PieceEffect.Sick);
        AddPiece(PieceType.Knight, 2, 6, 2, PieceEffect.Sick);
        AddPiece(PieceType.Knight, 4, 5, 2, PieceEffect.Sick);
        AddPiece(PieceType.Bishop, 0, 6, 2, PieceEffect.Sick);
        AddPiece(PieceType.Bishop, 4, 6, 2, PieceEffect.Sick);


        int instructionalMessageNum = 0;
        GameObject instructionalMessage;
        instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
        instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Use the Skip button if you get stuck!", instructionalMessageNum++);
        instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK();
    }

}
