/*
 * Boss ability that pushes pieces one row up the board. IsReady picks a target row below the boss
 * and stores it for GetMove and Activate, so it must run first. Activate lifts each column's
 * unbroken run of pieces starting at that row by one square, unless the run has no free square to
 * move into. OnUpdate completes after two seconds, and Deactivate clears the row.
 */
using UnityEngine;
using System.Collections;

public class BA_Riptide : BossAbility {

	float effectTimer;
	float effectTimeMax = 2f;
	int targetRow;

	void Awake() {
		hasCastingCinematic = true;
	}

	protected override void OnStart() {
		abilityName = "Riptide";
		canMoveAfterComplete = true;
	}

	public override bool IsReady() {
		targetRow = GetTargetRow();
		if (targetRow == -1) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Counts player-1 pieces in each row strictly below the boss and returns the fullest row, the
	/// lowest on ties, or -1 if the boss is on row 0 or no such piece exists; e.g. boss at y=3 and
	/// pieces at y=0,1,1 give counts [1,2,0], so row 1.
	/// </summary>
	private int GetTargetRow() {
		int captainY = GetComponent<ChessPiece>().GetY();
		if (captainY == 0) {
			return -1;
		}
		int[] rows = new int[captainY];
		foreach (ChessPiece chessPiece in scenario.GetAllPiecesForPlayer(1)) {
			if (chessPiece.GetY() <= captainY - 1) {
				rows[chessPiece.GetY()]++;
			}
		}
		int max = 0;
		int maxIndex = -1;
		for(int i = 0; i < rows.Length; i++) { 
			if(rows[i] > max) {
				max = rows[i];
				maxIndex = i;
			}
		}
		return maxIndex;
	}

	public override PotentialMove GetMove() {
		if (targetRow != -1) {
			PotentialMove potentialMove = new PotentialMove(GetComponent<ChessPiece>(), 0, targetRow);
			potentialMove.SetBossAbility(true);
			return potentialMove;
		} else {
			Debug.Log("ERROR! " + gameObject.name + " tried to get a potential move with no target row!");
		}
		return null;
	}

	public override void Activate() {
		base.Activate();
		effectTimer = 0f;
		isComplete = false;
		if (AudioUI.Instance) {
			AudioUI.Instance.Play(AudioEffectName.BossRiptideEffect);
		}
        ArrayList piecesToMove = new ArrayList();
        // One flag per column, true while the scan is still inside a run that can shift; an empty
        // square or a blocked run clears it, so higher squares in that column are skipped.
        bool[] spacesToMove = new bool[scenario.GetSizeX()];
		int captainX = GetComponent<ChessPiece>().GetX();
		int captainY = GetComponent<ChessPiece>().GetY();
		for(int i = 0; i < spacesToMove.Length; i++) {
			spacesToMove[i] = true;
		}
		for (int y = targetRow; y < scenario.GetSizeY(); y++) {
			for (int x = 0; x < scenario.GetSizeX(); x++) {
				if (spacesToMove[x]) {
					if (scenario.GetPieceAtXY(x, y)) {
						ChessPiece chessPieceToMove = scenario.GetPieceAtXY(x, y);
						if (x == captainX) { //The boss is in this column
							if (y == captainY) { //This is the boss itself, it does not move
								spacesToMove[x] = false; //Spaces above will not be affected
							} else {
								int piecesThatWillMove = 0;
								// The run shifts only if some square below the boss is empty; e.g.
								// boss at y=4 with pieces on y=2 and 3 gives 2 of 2 occupied, so
								// this column stays put.
								int spacesBelowCaptain = captainY - y;
								for (int y2 = y; y2 < captainY; y2++) { //Checking spaces below the boss to see how many are occupied
									if (scenario.GetPieceAtXY(x, y2)) {
										piecesThatWillMove++;
									}
								}
								if (piecesThatWillMove == spacesBelowCaptain) {
									spacesToMove[x] = false; //All spaces up to the boss will not move
								}
							}
						} else {
							// Likewise a column full from here up to the board's edge cannot shift.
							int piecesThatWillMove = 0;
							for (int y2 = y; y2 < scenario.GetSizeY(); y2++) {
								if (scenario.GetPieceAtXY(x, y2)) {
									piecesThatWillMove++;
								}
							}
							if (piecesThatWillMove == scenario.GetSizeY() - y) {
								spacesToMove[x] = false;
							}
						}
						if (spacesToMove[x]) {
							piecesToMove.Add(chessPieceToMove);
						}
					} else {
						spacesToMove[x] = false; //No chess pieces higher up this column
					}
				}
			}
		}
		// Pieces were added lowest row first, so walking backwards moves each upper piece before
		// the one below takes its square.
		for (int i = piecesToMove.Count - 1; i >= 0; i--) {
			ChessPiece piece = (ChessPiece) piecesToMove[i];
			piece.ForceMoveToXY(piece.GetX(), piece.GetY() + 1);
		}
	}

	public override void OnUpdate() {
		if (!isComplete) {

			effectTimer += Time.deltaTime;
			if (effectTimer >= effectTimeMax) {
				isComplete = true;
			}
		}
	}
	

	public override void Deactivate() {
		base.Deactivate();
		targetRow = -1;
	}
}
