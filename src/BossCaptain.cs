/*
 * Boss chess piece with king-style one-square reach whose move display, update and pawn
 * special-move hooks do nothing. A countdown gates the BossAbility on the same object.
 * IsReadyToUseSpecialAbility decrements it and caches the ability's move for
 * GetSpecialAbilityMove, and ResetSpecialAbilityTimer restarts it from SpecialAbilityCooldown.
 */
using UnityEngine;
using System.Collections;

public class BossCaptain : ChessPiece {

	public int TurnsUntilAbilityFirstUsed;
	public int SpecialAbilityCooldown;
	public int __specialAbilityCountdown;

	private BossAbility bossAbility;
	private PotentialMove specialAbilityMove;

	protected override void ShowMoveOptions() { }
	protected override void TryToUseSpecialMoveOnPawn(ChessPiece pawn) {}
	protected override void UseSpecialMoveWithChessPiece(ChessPiece pawn) {}
	protected override void OnUpdate() {}

	protected override void OnAwake() {
		__specialAbilityCountdown = TurnsUntilAbilityFirstUsed;
		bossAbility = GetComponent<BossAbility>();

    }
	public override void CreateInitialMoveList() {
		moveList = GetMoveListForKing();
	}

	public override ArrayList GetMoveList() {
		return moveList;
	}

	public override bool CanCaptureChessPieceIfItMovedToXY(ChessPiece targetPiece, int boardX, int boardY) {
		return CouldCaptureEnemyAtXY(boardX, boardY);
	}

	public override bool CanCaptureXY(int targetX, int targetY) {
		foreach (PotentialMove potentialMove in moveList) {
			// Boss ability moves in the list are ignored, so an ability target never counts as a
			// capture square.
			if (!potentialMove.IsBossAbility() && potentialMove.x == targetX && potentialMove.y == targetY) {
				return true;
			}
		}
		return false;
	}

	public override bool CouldCaptureEnemyAtXY(int boardX, int boardY) {
		if (x == boardX && y == boardY) {
			return false;
		}
		if (Mathf.Abs(boardX - x) > 1) { //Cannot move more than 1 square away
			return false;
		}
		if (Mathf.Abs(boardY - y) > 1) { //Cannot move more than 1 square away
			return false;
		}
		return true;
	}

	public override ArrayList GetPathToXY(int boardX, int boardY) {
        ArrayList path = new ArrayList();
		if (CanCaptureXY(boardX, boardY)) {
			//No path needed
		}
		return path;
	}

	public override bool IsReadyToUseSpecialAbility() {
		// The && keeps IsReady, which stores the ability's target, from running during the
		// countdown. With TurnsUntilAbilityFirstUsed 2, the first two calls drop the countdown to
		// 1 and then 0, and the third call can fire.
		if (__specialAbilityCountdown <= 0 && bossAbility.IsReady()) {
			specialAbilityMove = bossAbility.GetMove();
			if (specialAbilityMove == null) {
				return false;
			}
			return true;
		}
		__specialAbilityCountdown--;
		return false;
	}

	public override PotentialMove GetSpecialAbilityMove() {
		return specialAbilityMove;
	}

	public override void ResetSpecialAbilityTimer() {
		__specialAbilityCountdown = SpecialAbilityCooldown;
	}
}
