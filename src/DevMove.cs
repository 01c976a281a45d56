/*
 * Lays out a 7 by 6 Harbor board with group 1 on row 0 and group 2 directly in front of it on row
 * 1. IsBoardSpaceHigh raises the row-0 squares under group 1 plus one extra square.
 */
using UnityEngine;

public class DevMove : Scenario {

    public DevMove()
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
        sizeX = 7;
        sizeY = 6;
        specialWinCondition = SpecialWinCondition.None;
        specialFailCondition = SpecialFailCondition.None;
        dropEnemyPiecesFirst = false;
        isMissionScenario = true;


        SetSpecialAbilityAvailable(1, PieceType.Rook, true);
        SetSpecialAbilityAvailable(1, PieceType.King, true);

        dialogStartText = "Start";
        dialogEndText = "You win!";


        AddPiece(PieceType.King, 0, 0, 1);
        AddPiece(PieceType.Queen, 1, 0, 1);
        AddPiece(PieceType.Bishop, 2, 0, 1);
        AddPiece(PieceType.Knight, 3, 0, 1);
        AddPiece(PieceType.Rook, 4, 0, 1);
        AddPiece(PieceType.Pawn, 5, 0, 1);

		if(true){
        // Group 2's row stops at x = 4, which leaves (5,1), in front of the group-1 Pawn, open.
        AddPiece(PieceType.Pawn, 0, 1, 2);
        AddPiece(PieceType.Knight, 1, 1, 2);
	        AddPiece(PieceType.Rook, 2, 1, 2);
	        AddPiece(PieceType.Bishop, 3, 1, 2);
	        AddPiece(PieceType.Queen, 4, 1, 2);
		}else{
			AddPiece(PieceType.Pawn, sizeX - 1, sizeY - 1, 2);
		}

        showBoardPieces = true;
    }

    public override bool IsBoardSpaceHigh(int x, int y)
    {
		bool pawn = true;
		bool bishop = false;
		// With pawn set to true, row 0 from x = 0 through 5 is high. These are exactly the six
		// squares where group 1's pieces start, and (6,0) stays low.
		if(pawn && x >= 0 && x < 6 && y == 0){
			return true;
		}
		if(bishop && x >= 0 && x < 6 && y == 1){
			return true;
		}
		// (5,2) is raised regardless of the flags; it sits two rows ahead of the group-1 Pawn at
		// (5,0).
		if(x == 5 && y == 2){
			return true;
		}
        return false;
    }
}
