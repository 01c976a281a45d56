/*
 * Gives the queen its move and capture checks by joining straight and diagonal sliding.
 * CreateInitialMoveList fills the stored moveList from the rook and bishop lists, and
 * CanCaptureXY, GetPathToXY and ShowMoveOptions read that stored list rather than recomputing it.
 * The remaining checks ask the base class for straight or diagonal paths and for the pieces
 * standing between the queen and a square. Both special-move hooks are empty, so the queen takes
 * no part in the pawn special move.
 */
using UnityEngine;
using System.Collections;

public class Queen : ChessPiece {
    public Queen() {
    }
    
    public override void CreateInitialMoveList() {
        // The rook list becomes the stored list and the bishop moves are appended to it, so
        // moveList holds both sets.
        moveList = GetMoveListForRook();
        foreach (PotentialMove pm in GetMoveListForBishop()) {
            moveList.Add(pm);
        }
    }
    
    public override ArrayList GetMoveList() {
        return moveList;
    }
    
    protected override void ShowMoveOptions() {
        foreach (PotentialMove pm in GetMoveList()) {
            CreateTouchIconAtXY(pm.x, pm.y);
        }
    }
    
    protected override void TryToUseSpecialMoveOnPawn(ChessPiece pawn) {
    }
    
    protected override void UseSpecialMoveWithChessPiece(ChessPiece chessPiece) {
    }
    
    public override bool CanCaptureChessPieceIfItMovedToXY(ChessPiece targetPiece, int boardX, int boardY) {
        // A piece cannot capture on its own square.
        if (boardX == x && boardY == y) {
            return false;
        }
        if (HasOrthogonalPathToXY(boardX, boardY) == false && HasDiagonalPathToXY(boardX, boardY) == false) {
            return false;
        }
        
        ArrayList blockingPieces = new ArrayList();
        // The target itself is not counted as a blocker, so a line whose only occupant is the
        // target still counts as open.
        foreach (ChessPiece piece in GetChessPiecesBetweenMeAndXY(boardX, boardY)) {
            if (piece != targetPiece) {
                blockingPieces.Add(piece);
            }
        }
        if (blockingPieces.Count == 0) {
            return true;
        }
        return false;
    }
    
    public override bool CanCaptureXY(int targetX, int targetY) {
        foreach (PotentialMove pm in moveList) {
            if (pm.x == targetX && pm.y == targetY) {
                return true;
            }
        }
        return false;
    }
    
    public override bool CouldCaptureEnemyAtXY(int boardX, int boardY) {
        Debug.Log(gameObject.name + ": CouldCaptureEnemyAtXY? " + boardX + "," + boardY);
        if (x == boardX && y == boardY) {
            return false;
        }
        // Any square one step away in any direction counts without a blocker check, since no
        // square lies between adjacent squares.
        if (Mathf.Abs(x - boardX) <= 1 && Mathf.Abs(y - boardY) <= 1) {
            return true;
        }
        if (HasOrthogonalPathToXY(boardX, boardY) || HasDiagonalPathToXY(boardX, boardY)) {
            if (GetChessPiecesBetweenMeAndXY(boardX, boardY).Count == 0) {
                return true;
            }
        }
        return false;
    }
    
    public override ArrayList GetPathToXY(int boardX, int boardY) {
        ArrayList path = new ArrayList();
        if (CanCaptureXY(boardX, boardY)) {
            // A shared column or row means a straight path; any other square in the move list is
            // taken to be on a diagonal.
            if (boardX == x || boardY == y) {
                path = GetOrthogonalPathToXY(boardX, boardY);
            } else {
                path = GetDiagonalPathToXY(boardX, boardY);
            }
        }
        return path;
    }
    
    public override bool CanCapturePieceIfOtherPieceMovesToXY(ChessPiece targetPiece, ChessPiece movingPiece, int boardX, int boardY) {
        string description = gameObject.name + ": Can I Capture [" + targetPiece.gameObject.name + "] if [" + movingPiece.gameObject.name + "] Moves To " + boardX + "," + boardY + "? ";
        int targetOriginalBoardX = targetPiece.GetX();
        int targetOriginalBoardY = targetPiece.GetY();
        bool hasFoundPath = false;
        description += GetChessPiecesBetweenMeAndXY(targetPiece.GetX(), targetPiece.GetY()).Count + " pieces between myself and target. ";
        // Only a lone piece between the queen and the target can open the line; if that piece is
        // the moving one, the capture opens unless boardX, boardY still lies between target and
        // queen on a straight or diagonal line.
        if (GetChessPiecesBetweenMeAndXY(targetPiece.GetX(), targetPiece.GetY()).Count == 1) {
            bool isMovingPieceBlocking = false;
            foreach (ChessPiece piece in GetChessPiecesBetweenXYAndXY(targetOriginalBoardX, targetOriginalBoardY, x, y)) {
                if (piece.Equals(movingPiece)) {
                    isMovingPieceBlocking = true;
                    break;
                }
            }
            if (isMovingPieceBlocking) {
                if (ChessPiece.IsXYBetweenPiece1AndPiece2Orthogonal(boardX, boardY, targetPiece, this) || ChessPiece.IsXYBetweenPiece1AndPiece2Diagonal(boardX, boardY, targetPiece, this)) {
                    hasFoundPath = false;
                } else {
                    hasFoundPath = true;
                }
            }
        }
        if (hasFoundPath) {
            description += "Yes";
        } else {
            description += "No";
        }
        return hasFoundPath;
    }
    
    public override bool HasSlidingPathToXY(int boardX, int boardY) {
        return HasOrthogonalPathToXY(boardX, boardY) || HasDiagonalPathToXY(boardX, boardY);
    }
}
