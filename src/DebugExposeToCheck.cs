/*
 * Sets up a 5 by 5 Castle board as scenario 3, which unlocks Castle 4. The InitializeVariables
 * override assigns every flag first and then places three pieces with AddPiece.
 */
using UnityEngine;

public class DebugExposeToCheck : Scenario {

    public DebugExposeToCheck()
    {
    }


    protected override void InitializeVariables()
    {
        CurrentSceneName = SceneName.Castle;
        CurrentScenarioID = 3;
        UnlocksSceneName = SceneName.Castle;
        UnlocksScenarioID = 4;
        profileHeroPieceOnStart = PieceType.None;
        profileEnemyPieceOnStart = PieceType.None;
        sizeX = 5;
        sizeY = 5;
        specialWinCondition = SpecialWinCondition.None;
        specialFailCondition = SpecialFailCondition.None;
        suppressWinConditionMessage = true;
        dropEnemyPiecesFirst = false;
        isMissionScenario = true;
        surveyQuestionID = 2;
        // The group-1 King at (1,1), the group-1 Queen at (2,2) and the group-2 Queen at (4,4) all
        // lie on one diagonal, with the group-1 Queen between the other two.
        AddPiece(PieceType.King, 1, 1, 1);
        AddPiece(PieceType.Queen, 2, 2, 1);
        AddPiece(PieceType.Queen, 4, 4, 2);
    }
}
