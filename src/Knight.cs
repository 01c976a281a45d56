/*
 * Moves a piece in L shapes. CreateInitialMoveList fills moveList with the eight offsets of two
 * squares one way and one square the other, and CanCaptureXY and GetPathToXY read that list.
 * CouldCaptureEnemyAtXY checks the same shape from coordinates alone. The special move swaps
 * places with a friendly pawn once, after which the override flag stops further links.
 */
using UnityEngine;
using System.Collections;

public class Knight : ChessPiece 
{
	public override void CreateInitialMoveList()
	{
		// The same eight offsets go first to the move helper and then to the capture helper.
		moveList = new ArrayList();
		
		AddMoveForXY(this, moveList, x + 1, y + 2);
		AddMoveForXY(this, moveList, x - 1, y + 2);
		AddMoveForXY(this, moveList, x + 2, y + 1);
		AddMoveForXY(this, moveList, x - 2, y + 1);
		AddMoveForXY(this, moveList, x + 1, y - 2);
		AddMoveForXY(this, moveList, x - 1, y - 2);
		AddMoveForXY(this, moveList, x + 2, y - 1);
		AddMoveForXY(this, moveList, x - 2, y - 1);

		// add capture spots...
		AddCaptureMoveForXY(this, moveList, x + 1, y + 2);
		AddCaptureMoveForXY(this, moveList, x - 1, y + 2);
		AddCaptureMoveForXY(this, moveList, x + 2, y + 1);
		AddCaptureMoveForXY(this, moveList, x - 2, y + 1);
		AddCaptureMoveForXY(this, moveList, x + 1, y - 2);
		AddCaptureMoveForXY(this, moveList, x - 1, y - 2);
		AddCaptureMoveForXY(this, moveList, x + 2, y - 1);
		AddCaptureMoveForXY(this, moveList, x - 2, y - 1);
	}

	public override ArrayList GetMoveList ()
	{
		return moveList;
	}

	protected override void ShowMoveOptions()
	{
		foreach (PotentialMove move in GetMoveList()) 
		{
			// create world objects...
			CreateTouchIconAtXY(move.x, move.y);
		}
	}

	protected override void TryToUseSpecialMoveOnPawn (ChessPiece pawn)
	{
		if(specialKnightMoveOverride == false)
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
		// Both squares are read before either piece moves, so each piece lands on the other's
		// original square.
		int newPawnX = x;
		int newPawnY = y;
		
		int newKnightX = pawn.GetX();
		int newKnightY = pawn.GetY();
		
		// Knight gets TP'ed to Pawn's spot
		pawn.MoveToXY(newPawnX, newPawnY);
		// phantom-like move (don't show it actually moving)
		MoveToXY(newKnightX, newKnightY);
		
		// knight and pawn have swapped spots
		scenario.SetPieceAtXY(pawn, newPawnX, newPawnY);
		scenario.SetPieceAtXY(this, newKnightX, newKnightY);
		
		scenario.DeselectAllChessPieces();
		
		// give this to the scenario
		scenario.SpecialMoveActivatedForChessPiece(this);
		
		specialKnightMoveOverride = true;
		
		OnTap();
	}


	public override bool CanCaptureChessPieceIfItMovedToXY (ChessPiece targetPiece, int boardX, int boardY)
	{
		// Only the geometry counts: the target piece and the pieces around it are not checked.
		return CouldCaptureEnemyAtXY(boardX, boardY);
	}


	public override bool CanCaptureXY (int targetX, int targetY)
	{
		// targetX, targetY
		foreach (PotentialMove move in moveList) 
		{
			// Reads the cached list, so the answer reflects the board as of the last
			// CreateInitialMoveList.
			if(move.x == targetX && move.y == targetY) return true;
		}

		return false;
	}


	public override bool CouldCaptureEnemyAtXY (int boardX, int boardY)
	{
		// is this just where i am?
		if(boardX.Equals(x) && boardY.Equals(y)) return false;

		if(boardX < (x - 2)) return false;
		if(boardX > (x + 2)) return false;
		if(boardY < (y - 2)) return false;
		if(boardY > (y + 2)) return false;

		// Only a 5 by 5 box is left at this point. From (3,3), the squares (4,5) and (5,4) pass,
		// while (5,5) fails, because a two-row step needs a one-column step.
		if(boardY.Equals(y - 2) || boardY.Equals(y + 2))
		{
			if(boardX.Equals(x - 1) || boardX.Equals(x + 1)) return true;
		}
		else if(boardX.Equals(x - 2) || boardX.Equals(x + 2))
		{
			if(boardY.Equals(y - 1) || boardY.Equals(y + 1)) return true;
		}


		
		return false;
	}

	
	public override ArrayList GetPathToXY (int boardX, int boardY)
	{
		ArrayList path = new ArrayList();
		
		// get the path through a loop!
		foreach (PotentialMove move in moveList)
		{
			// Every matching entry is returned; the list is empty when the square can't be
			// reached.
			if(move.x == boardX && move.y == boardY)
			{
				path.Add(move);
			}
		}
		
		return path;
	}


}
