/*
 * Configures a 9 by 9 Harbor board with the same scene, scenario and unlock numbers as Harbor1.
 * IsBoardSpaceHigh raises squares along the middle row, the middle column and both diagonals.
 * InitializeVariables assigns the flags, enables the Rook and King abilities for group 1 and
 * places four pieces. IsBoardSpaceHigh is a pure coordinate test and keeps no state, so it can be
 * called any number of times in any order.
 */
using UnityEngine;

public class DevHighSpaceGap : Scenario {

    public DevHighSpaceGap()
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
        sizeX = 9;
        sizeY = 9;
        specialWinCondition = SpecialWinCondition.None;
        specialFailCondition = SpecialFailCondition.None;
        dropEnemyPiecesFirst = false;
        isMissionScenario = true;


        SetSpecialAbilityAvailable(1, PieceType.Rook, true);
        SetSpecialAbilityAvailable(1, PieceType.King, true);

        dialogStartText = "Start";
        dialogEndText = "You win!";


        AddPiece(PieceType.King, 0, 0, 1);
        AddPiece(PieceType.Queen, 4, 4, 1);
        AddPiece(PieceType.Pawn, 8, 8, 2);
		AddPiece(PieceType.Pawn, 7, 8, 2);

        showBoardPieces = true;
    }

	/// <summary>
	/// Each of the four lines through the centre (4,4) is raised except at distance 2 from the
	/// centre, so (2,4), (6,4), (4,2), (4,6), (2,2), (6,6), (6,2) and (2,6) stay low. For example,
	/// (3,3) returns true, while (2,2) matches no test and falls through to false. The row test
	/// also covers the centre itself.
	/// </summary>
	public override bool IsBoardSpaceHigh(int x, int y)
    {

		if(x == 0 && y == 4)
			return true;
		if(x == 1 && y == 4)
			return true;
        if (x == 3 && y == 4)
            return true;
        if (x == 4 && y == 4)
            return true;
        if (x == 5 && y == 4)
            return true;
        if (x == 7 && y == 4)
            return true;
		if(x == 8 && y== 4)
			return true;
        
        if (x == 4 && y == 0)
            return true;
        if (x == 4 && y == 1)
            return true;
        if (x == 4 && y == 3)
            return true;
        if (x == 4 && y == 5)
            return true;
        if (x == 4 && y == 7)
            return true;
        if (x == 4 && y == 8)
            return true;

        // The diagonal tests also raise the group-1 King's start square (0,0) and the group-2
        // Pawn's square (8,8). (7,8) is not listed, so the second group-2 Pawn starts on a low
        // square.
        if (x == 0 && y == 0)
            return true;
        if (x == 1 && y == 1)
            return true;
        if (x == 3 && y == 3)
            return true;
        if (x == 5 && y == 5)
            return true;
        if (x == 7 && y == 7)
            return true;
        if (x == 8 && y == 8)
            return true;

        if (x == 8 && y == 0)
            return true;
        if (x == 7 && y == 1)
            return true;
        if (x == 5 && y == 3)
            return true;
        if (x == 3 && y == 5)
            return true;
        if (x == 1 && y == 7)
            return true;
        if (x == 0 && y == 8)
            return true;
        return false;
    }
}
