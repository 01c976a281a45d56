using UnityEngine;
using System.Collections;

public class King : ChessPiece 
{
	public override void CreateInitialMoveList()
	{
		// create an initial move list based on if there are pieces in my way
		moveList = GetMoveListForKing();

		// if I'm a player, I shouldn't be able to move into another piece's move options...
		// if I'm an AI, I can't move into another piece's move options...
		if(playerID.Equals(2))
		{
			PreventKingFromMovingIntoCheck();
		}
		else if(!scenario.CanPlayerKingToMoveIntoCheck())
		{
			// check the scenario rules...
			PreventKingFromMovingIntoCheck();
		}
	}
	
	public override ArrayList GetMoveList ()
	{
		return moveList;
	}
	
	protected override void OnAwake()
	{
		// The clone with this exact name gets no crown.
		if(!gameObject.name.Equals("PawnKing 32(Clone)"))
		{
			if(GameObject.Find("ScenarioObjects"))
			{
				crownBase = ((GameObject)Instantiate(GameObject.Find("ScenarioObjects").GetComponent<ScenarioObjects>().CrownBase)).GetComponent<CrownBase>();
				crownBase.AttachToGameObject(gameObject);
			}
		}
	}

	protected override void ShowMoveOptions()
	{
		foreach (PotentialMove move in GetMoveList()) 
		{
			// create world objects...
			CreateTouchIconAtXY(move.x, move.y);
		}
	}



	public void PreventKingFromMovingIntoCheck()
	{
		// Create a new move list for just us!
		ArrayList trulyFinalMoveList = new ArrayList();

		int otherPlayerID = 1;
		if(playerID == 1) {
			otherPlayerID = 2;
		}
		
		foreach (PotentialMove move in moveList) 
		{
			// for each move in moveList, is any enemy piece able to move into that tile?
			string KMstr = gameObject.name + " move to " + move.x + "," + move.y + "? ";
			bool isSafeSquare = true;
			foreach (ChessPiece enemyPiece in scenario.GetAllChessPiecesForPlayer(otherPlayerID)) 
			{
				// if any pieces can capture them, they are at a bad location.
				if(enemyPiece.CanCaptureChessPieceIfItMovedToXY(this, move.x, move.y))
				{
					KMstr += enemyPiece.gameObject.name + " can capture me if I move here";
					isSafeSquare = false;
				}
			}
			
			if(isSafeSquare)
			{
				// okay, we can move there...
				trulyFinalMoveList.Add(move);
				KMstr += "OK";
			}
		}
		
		moveList = trulyFinalMoveList;
	}


	protected override void TryToUseSpecialMoveOnPawn (ChessPiece pawn)
	{
		if(specialKingMoveOverride == false)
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
		
		// the king now moves like a bishop and a rook combined
		specialKingMoveOverride = true;
		
		// After using the pawn, the king gains every bishop and rook move, then is filtered for
		// check below.
		moveList = GetMoveListForBishop();
		
		foreach (PotentialMove move in GetMoveListForRook()) 
		{
			moveList.Add(move);
		}
		
		// must still avoid check...?
		ArrayList piecesThatCanCaptureKing = scenario.GetChessPiecesThatCanCaptureKingPlayerID(playerID);
		if(piecesThatCanCaptureKing.Count > 0) 
		{
			// While already in check, only moves that protect the king are kept.
			AdjustMoveListToProtectKing(piecesThatCanCaptureKing, this);
		}
		
		if(scenario.CanPlayerKingToMoveIntoCheck() == false)
		{
			PreventKingFromMovingIntoCheck();
		}


		// Reselect shows the new combined move list straight away.
		Reselect();
		
		SetShakesCameraOnCapture(true);
		
	}


	public override bool CanCaptureChessPieceIfItMovedToXY (ChessPiece targetPiece, int boardX, int boardY)
	{
		return CouldCaptureEnemyAtXY(boardX, boardY);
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


	public override bool CouldCaptureEnemyAtXY (int boardX, int boardY)
	{
		// is this just where i am?
		if(boardX.Equals(x) && boardY.Equals(y)) return false;
		
		// is this further away than one space?
		if(Mathf.Abs(boardX - x) > 1) return false;
		if(Mathf.Abs(boardY - y) > 1) return false;
		
		return true;
	}
	
	
	public override ArrayList GetPathToXY (int boardX, int boardY)
	{
		ArrayList path = new ArrayList();
		
		if(specialKingMoveOverride)
		{
			// only use special King move if you are in our moveList to avoid Check!
			if(CanCaptureXY(boardX, boardY))
			{
				// A shared row or column means a straight line, anything else is treated as
				// diagonal.
				if(boardX == x || boardY == y)
				{
					// use the rook path!
					path = GetOrthogonalPathToXY(boardX, boardY);
				}
				else
				{
					// use the bishop path!
					path = GetDiagonalPathToXY(boardX, boardY);
				}
			}
		}
		else
		{
			// get the path through a loop!
			foreach (PotentialMove move in moveList)
			{
				if(move.x == boardX && move.y == boardY)
				{
					path.Add(move);
				}
			}
		}
		
		return path;
	}


}
