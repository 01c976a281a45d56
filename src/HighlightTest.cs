/*
 * Configures Harbor scenario 4, the scenario Harbor3 unlocks, on a 5 by 7 board. Both the King and
 * Rook abilities are enabled, and six group-2 pieces are packed around the group-1 King.
 */
using UnityEngine;

public class HighlightTest : Scenario {

    public HighlightTest()
    {
    }


    protected override void InitializeVariables()
    {
        CurrentSceneName = SceneName.Harbor;
        CurrentScenarioID = 4;
        // The unlock target depends on the profile: a demo profile leads to Granary 1, and any
        // other profile leads to Mountain 1.
        if (Profile.Instance.IsDemo()) {
            UnlocksSceneName = SceneName.Granary;
            UnlocksScenarioID = 1;
        } else {
            UnlocksSceneName = SceneName.Mountain;
            UnlocksScenarioID = 1;
        }
        profileHeroPieceOnStart = PieceType.None;
        profileEnemyPieceOnStart = PieceType.None;
        sizeX = 5;
        sizeY = 7;
        specialWinCondition = SpecialWinCondition.None;
        specialFailCondition = SpecialFailCondition.None;
        dropEnemyPiecesFirst = false;
        isMissionScenario = true;


        SetSpecialAbilityAvailable(1, PieceType.King, true);
        SetSpecialAbilityAvailable(1, PieceType.Rook, true);





        AddPiece(PieceType.Rook, 0, 0, 1);
        AddPiece(PieceType.Pawn, 0, 1, 1);
        AddPiece(PieceType.King, 2, 2, 1);

        // Group 2 occupies (1,2), (1,3), (2,3), (3,3), (3,2) and (3,1). Together these cover every
        // neighbour of the group-1 King at (2,2) except (1,1) and (2,1).
        AddPiece(PieceType.Pawn, 2, 3, 2);
        AddPiece(PieceType.King, 1, 3, 2);
        AddPiece(PieceType.Rook, 3, 3, 2);    
        AddPiece(PieceType.Knight, 3, 1, 2);
        AddPiece(PieceType.Bishop, 3, 2, 2);
        AddPiece(PieceType.Queen, 1, 2, 2);

        bossPieceX = 2;
        bossPieceY = 6;
    }

}
