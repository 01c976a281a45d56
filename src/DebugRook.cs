/*
 * Builds a 9 by 9 tutorial board with no scene or scenario numbers assigned, arranges pieces along
 * row 4 and column 4 around a group-1 Rook, and enables the Rook special ability for group 1.
 */
using UnityEngine;

public class DebugRook : Scenario {

    public DebugRook()
    {
    }


    protected override void InitializeVariables()
    {
        isTutorial = true;
        profileHeroPieceOnStart = PieceType.None;
        profileEnemyPieceOnStart = PieceType.None;
        sizeX = 9;
        sizeY = 9;

        // On column 4, the Pawn at (4,3) stands between this Rook and the group-2 Rook at (4,2).
        // On row 4, (6,4) is left empty between the Knight at (5,4) and the group-2 Bishop at
        // (7,4).
        AddPiece(PieceType.Rook, 4, 4, 1);
        AddPiece(PieceType.Pawn, 4, 3, 1);
        AddPiece(PieceType.Rook, 4, 2, 2);
        AddPiece(PieceType.King, 4, 8, 2);
        AddPiece(PieceType.Bishop, 4, 7, 2);


        AddPiece(PieceType.Knight, 5, 4, 1);
        AddPiece(PieceType.Bishop, 7, 4, 2);

        SetSpecialAbilityAvailable(1, PieceType.Rook, true);

        tutorialPieceType = PieceType.Rook;

		tutorialName = TutorialName.Rook;
        pageStrings = new string[2];
		pageStrings[0] = "Debug Scene";

    }
}
