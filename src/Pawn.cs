/*
 * Moves a pawn forward along y, +1 for player 1 and -1 for player 2, and shows extra touch targets
 * for two special moves. CreateInitialMoveList caches forward steps and diagonal captures in
 * moveList, which GetPathToXY and GetCapturePathToXY read back; CanCaptureXY instead checks the
 * diagonal geometry directly. ShowMoveOptions adds icons around a nearby queen that can use its
 * special move, and beyond adjacent friendly pawns when this pawn can use its own.
 */
using UnityEngine;
using System.Collections;

public class Pawn : ChessPiece 
{
	public override void CreateInitialMoveList()
	{
		int myDirection = 1;
		int mySpecialPawnMove = 2;
		
		if(playerID == 2)
		{
			myDirection *= -1;
			mySpecialPawnMove *= -1;
		}
		
		moveList = new ArrayList();
		
		// special rule for pawns!
		if(scenario.IsSpaceOpenAtXY(x, y + myDirection))
		{
			moveList.Add(new PotentialMove(this, x, y + myDirection));
			if(!specialPawnMoveOverride)
			{
				// The two-square step is only offered when the one-square step is open too, and
				// only until specialPawnMoveOverride is set; player 2 at (4,6) gets (4,5) and
				// (4,4).
				if(scenario.IsSpaceOpenAtXY(x, y + mySpecialPawnMove))
				{
					moveList.Add(new PotentialMove(this, x, y + mySpecialPawnMove));
				}
			}
		}
		
		// capture moves
		if(scenario.GetPieceAtXY(x - 1, y + myDirection))
		{
			ChessPiece playerCapture = scenario.GetPieceAtXY(x - 1, y + myDirection);
			// Only pieces of another player are offered as diagonal captures; an empty diagonal
			// adds nothing.
			if(playerCapture.playerID != playerID)
			{
				moveList.Add(new PotentialMove(this, x - 1, y + myDirection, playerCapture));
			}
		}
		if(scenario.GetPieceAtXY(x + 1, y + myDirection))
		{
			ChessPiece playerCapture = scenario.GetPieceAtXY(x + 1, y + myDirection);
			if(playerCapture.playerID != playerID)
			{
				moveList.Add(new PotentialMove(this, x + 1, y + myDirection, playerCapture));
			}
		}
		
	}
	
	public override ArrayList GetMoveList ()
	{
		return moveList;
	}
	
	protected override void ShowMoveOptions()
	{
		int myDirection = 1;
		int mySpecialPawnMove = 2;
		
		if(playerID == 2)
		{
			myDirection *= -1;
			mySpecialPawnMove *= -1;
		}
		
		foreach (PotentialMove move in GetMoveList()) 
		{
			// create world objects...
			CreateTouchIconAtXY(move.x, move.y);
		}
	
		ChessPiece queen = scenario.GetQueenForPlayer(playerID);
		if(queen)
		{
			if(queen.CanUseSpecialMove())
			{
				// your pawn is close enough to your queen to possibly use the special move
				int q_x = queen.GetX();
				int q_y = queen.GetY();
				bool useSpecialMove = false;
				// Being within one square on both axes counts as close, diagonals included; a
				// queen at (3,3) qualifies a pawn at (4,4) but not one at (5,3).
				if(Mathf.Abs(x - q_x) <= 1)
				{
					if(Mathf.Abs(y - q_y) <= 1)
					{
						useSpecialMove = true;
					}
				}
				
				if(useSpecialMove)
				{
					CreateTouchIconAtXY(q_x - 1, q_y + 1);
					CreateTouchIconAtXY(q_x, q_y + 1);
					CreateTouchIconAtXY(q_x + 1, q_y + 1);
					CreateTouchIconAtXY(q_x - 1, q_y);
					CreateTouchIconAtXY(q_x + 1, q_y);
					CreateTouchIconAtXY(q_x - 1, q_y - 1);
					CreateTouchIconAtXY(q_x, q_y - 1);
					CreateTouchIconAtXY(q_x + 1, q_y - 1);
				}
			}
		}
		
		
		/////////////////////////
		// Shaman Options!!! ////
		/////////////////////////
		if(canUseSpecialMove)
		{
			// check all 8 squares for another pawn on my team?
			
			ChessPiece[] chessPieceArray = new ChessPiece[8];
			
			chessPieceArray[0] = scenario.GetPieceAtXY(x, y + 1);
			chessPieceArray[1] = scenario.GetPieceAtXY(x, y - 1);
			chessPieceArray[2] = scenario.GetPieceAtXY(x - 1, y);
			chessPieceArray[3] = scenario.GetPieceAtXY(x + 1, y);
			chessPieceArray[4] = scenario.GetPieceAtXY(x - 1, y + 1);
			chessPieceArray[5] = scenario.GetPieceAtXY(x + 1, y + 1);
			chessPieceArray[6] = scenario.GetPieceAtXY(x - 1, y - 1);
			chessPieceArray[7] = scenario.GetPieceAtXY(x + 1, y - 1);
			
			for (int p = 0; p < chessPieceArray.Length; p++) 
			{
				if(chessPieceArray[p] != null)
				{
					if(chessPieceArray[p].pieceType == PieceType.Pawn && chessPieceArray[p].playerID == playerID)
					{
						int _x_diff = chessPieceArray[p].GetX() - x;
						int _y_diff = chessPieceArray[p].GetY() - y;
						
						// The icon lands two squares from this pawn in the friend's direction,
						// jumping over the friend: a friend at (4,4) seen from (3,3) gives (5,5).
						CreateTouchIconAtXY(x + _x_diff*2, y + _y_diff*2);
					}
				}
			}
		}
	}

	protected override void TryToUseSpecialMoveOnPawn (ChessPiece pawn)
	{
		// We have no special rule about capturing other pawns...
	}


	protected override void UseSpecialMoveWithChessPiece (ChessPiece chessPiece)
	{
		// We have no special rule about capturing other pawns...
	}


	public override bool CanCaptureChessPieceIfItMovedToXY (ChessPiece targetPiece, int boardX, int boardY)
	{
		return CouldCaptureEnemyAtXY(boardX, boardY);
	}


	public override bool CanCaptureXY (int targetX, int targetY)
	{
		// Geometry only: the target must be one column off and one row ahead. Player 1 at (2,2)
		// can take (3,3) or (1,3), but not (2,3). Any ID other than 1 is treated as moving toward
		// lower y.
		if(Mathf.Abs(x - targetX) != 1) return false;
		if(playerID == 1)
		{
			if(targetY <= y) return false;
			if(targetY > (y + 1)) return false;
		}
		else
		{
			if(targetY >= y) return false;
			if(targetY < (y - 1)) return false;
		}
		// you can capture only in front of us one space away either direction
		return true;
	}


	public override bool CouldCaptureEnemyAtXY (int boardX, int boardY)
	{
		return CanCaptureXY (boardX, boardY);
	}



	public override ArrayList GetCapturePathToXY (int boardX, int boardY)
	{
		ArrayList path = new ArrayList();
		
		// get the path through a loop!
		foreach (PotentialMove move in moveList)
		{
			// Forward steps and diagonal captures are both in moveList, so this returns the same
			// entries as GetPathToXY.
			if(move.x == boardX && move.y == boardY)
			{
				path.Add(move);
			}
		}
		
		return path;
		
	}
	
	public override ArrayList GetPathToXY (int boardX, int boardY)
	{
		ArrayList path = new ArrayList();
		
		// get the path through a loop!
		foreach (PotentialMove move in moveList)
		{
			if(move.x == boardX && move.y == boardY)
			{
				path.Add(move);
			}
		}
		
		return path;
	}



}
