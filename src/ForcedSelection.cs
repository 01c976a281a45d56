/*
 * Filters chess pieces: each of pieceType, ownedByPlayerID, boardX and boardY either matches the
 * piece or holds its wildcard (None, 0, -1, -1).
 */
using UnityEngine;

public class ForcedSelection {
    public PieceType pieceType;
    public int ownedByPlayerID;
    public int boardX = -1;
    public int boardY = -1;
    
    public ForcedSelection() {
    }
    
    /// <summary>
    /// All four tests must pass; for example None, 2, -1, 3 accepts any piece of player 2 whose
    /// GetY is 3.
    /// </summary>
    public bool IsValidSelection(ChessPiece chessPiece) {
        if (pieceType.Equals(PieceType.None) || pieceType.Equals(chessPiece.pieceType)) {
            if (ownedByPlayerID.Equals(0) || ownedByPlayerID.Equals(chessPiece.playerID)) {
                if (boardX.Equals(-1) || boardX.Equals(chessPiece.GetX())) {
                    if (boardY.Equals(-1) || boardY.Equals(chessPiece.GetY())) {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
