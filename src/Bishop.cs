using UnityEngine;
using System.Collections;

public class Bishop : ChessPiece 
{
	public override void CreateInitialMoveList()
	{
		// create an initial move list based on if there are pieces in my way
		moveList = GetMoveListForBishop();
	}

	public override ArrayList GetMoveList ()
	{
		return moveList;
	}

	protected override void ShowMoveOptions()
	{
		// After the pawn special move the bishop's options become the king's one-step moves.
		if(!specialBishopMoveOverride)
		{
			foreach (PotentialMove move in GetMoveList()) 
			{
				// create world objects...
				CreateTouchIconAtXY(move.x, move.y);
			}
		}
		else
		{
			foreach (PotentialMove move in GetMoveListForKing()) 
			{
				// create world objects...
				CreateTouchIconAtXY(move.x, move.y);
			}
		}
	}


	protected override void TryToUseSpecialMoveOnPawn (ChessPiece pawn)
	{
		// The link can only be made once; after the override is set, no pawn is offered.
		if(specialBishopMoveOverride == false)
		{
			// is this pawn on the same team?
			if(pawn && pawn.IsPawn() && pawn.playerID.Equals(playerID))
			{
				pawn.SpecialMoveLinkWithChessPiece(this);
			}
		}
	}
	
	
	protected override void UseSpecialMoveWithChessPiece (ChessPiece pawn)
	{
		// capture the pawn!
		pawn.CapturedBy(this);
		scenario.DeselectAllChessPieces();
		
		// Trigger Scenario Action!
		scenario.SpecialMoveActivatedForChessPiece(this);
		
		specialBishopMoveOverride = true;

		// Tapping again redraws the move icons under the new override.
		OnTap();
	}
	

	public override bool CanCaptureChessPieceIfItMovedToXY (ChessPiece targetPiece, int boardX, int boardY)
	{
		// is this just where i am?
		if(boardX.Equals(x) && boardY.Equals(y)) return false;

		// do we have a clear path there?
		if(!HasDiagonalPathToXY(boardX, boardY)) return false;

		// can I capture this piece if I moved to this location?
		ArrayList chessPiecesBetween = new ArrayList();
		// The target piece itself is not counted as blocking, so a check sees through the king it
		// is testing.
		ArrayList chessPiecesBetweenMe = GetChessPiecesBetweenMeAndXY(boardX, boardY);
		foreach (ChessPiece piece in chessPiecesBetweenMe) 
		{
			if(piece != targetPiece)
			{
				chessPiecesBetween.Add(piece);
			}
		}

		if(chessPiecesBetween.Count == 0) return true;

		return false;
	}


	public override bool CanCaptureXY (int targetX, int targetY)
	{
		// targetX, targetY
		foreach (PotentialMove move in moveList) 
		{
			if(move.x == targetX && move.y == targetY) return true;
		}

		return false;
	}


	// this is called on enemies to see if I can attack them
	public override bool CouldCaptureEnemyAtXY (int boardX, int boardY)
	{
		// is this just where i am?
		if(boardX.Equals(x) && boardY.Equals(y)) return false;

		if(CanCaptureDiagonally(boardX, boardY))
		{
			// there is a clear diagonal path...
			return true;
		}
		
		return false;
	}

	public override ArrayList GetPathToXY (int boardX, int boardY)
	{
		return GetDiagonalPathToXY(boardX, boardY);
	}


	// this returns true or false: does the queen candidate want to remove the queen_target piece,
	// but can't because the queen_candidate's movement is restricted by another piece that is moving.

	//           A
	//       Q B    n  Queen Candidate
	//      c       X  Bishop A
	//     T        T  Queen Target
	//    c         c  Blocking piece B
	//   c          c  Other Enemy piece A. If it moves to X, then I can capture.
	//  c           c            
    
	// this function returns true in the asserted situation:
	// I want to capture T -- but should I be able to?
	// is it true that B (their move) blocks me??

	// A only protects Q if it blocks Q's potential diagonal line of attack
	// it does not matter if it's across that line from me. (and I can't move there)
	// but YES if it blocks a line of attack to me.
	public override bool CanCapturePieceIfOtherPieceMovesToXY (ChessPiece targetPiece, ChessPiece movingPiece, 
	                                                           int boardX, int boardY)
	{
		// if a line is between B and X, PROTECTED.

		string details = gameObject.name + ": Can I Capture [" + targetPiece.gameObject.name + "] if ["+ movingPiece.gameObject.name 
			+ "] Moves To "+ boardX + ","+ boardY + "? ";

		int tX = targetPiece.GetX(); // Queen Target X
		int tY = targetPiece.GetY(); // Queen Target Y

		bool isProtected = false;

		details += GetChessPiecesBetweenMeAndXY(targetPiece.GetX(), targetPiece.GetY()).Count + " pieces between myself and target. ";
		
		// Counts only a single blocker between this piece and the target; with zero or two or more
		// it reports unprotected.
		if(GetChessPiecesBetweenMeAndXY(targetPiece.GetX(), targetPiece.GetY()).Count == 1)
		{
			// this is used when there is exactly one piece between myself and the target piece
			// and it's the moving piece....
			bool foundMovingPiece = false;
			foreach (ChessPiece c in GetChessPiecesBetweenXYAndXY(tX,tY, x,y))
			{
				if(c.Equals(movingPiece))
				{
					foundMovingPiece = true;
					break;
				}
			}
			if(foundMovingPiece)
			{
				// If the blocker's destination still lies on the line between target and this
				// piece, the line stays shut.
				if(IsXYBetweenPiece1AndPiece2Diagonal(boardX,boardY, targetPiece, this))
				{
					isProtected = false;
				}
				else
				{
					isProtected = true;
				}
			}
		}
		
		if(isProtected) details += "Yes";
		else details += "No";

		return isProtected;
	}


	public override bool HasSlidingPathToXY (int boardX, int boardY)
	{
		return HasDiagonalPathToXY(boardX, boardY);
	}

}
