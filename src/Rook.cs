/*
 * Handles the rook's straight-line moves and a special move that uses up one of the player's pawns
 * and fires a projectile at a target. When TryToUseSpecialMoveOnPawn gets an own pawn and targets
 * exist, the pawn is asked to link with the rook; UseSpecialMoveWithChessPiece then removes the
 * pawn, sets specialRookMoveOverride and reselects the rook, so ShowMoveOptions lists special
 * targets instead of ordinary moves. Choosing a target runs UseSpecialMoveOnChessPiece, which
 * hides the rook, spawns an animated actor and starts a stage machine that OnUpdate advances each
 * frame. pawnProjectileComplete ends the move by restoring the collider and telling the scenario
 * the move is done.
 */
using UnityEngine;
using System.Collections;

public class Rook : ChessPiece {
    public GameObject PawnProjectile;
    public GameObject RookSpecialMoveObject;
    public GameObject RookSpecialFiringParticles;
    
    /// <summary>
    /// True from the start of the special move until pawnProjectileComplete runs; it keeps OnUpdate
    /// stepping and lets pawnProjectileComplete act only once.
    /// </summary>
    private bool isLaunchingPawn = false;
    private bool hasFiringSoundPlayed = false;
    /// <summary>
    /// Time left on launchPawnTimer at which the firing sound starts, so it plays ahead of the
    /// shot.
    /// </summary>
    private float preloadFiringSoundTime = 0.4f;
    
    private ChessPiece targetPiece;
    private float arriveDistance;
    /// <summary>
    /// Multiplies the launch-to-target offset to give the projectile velocity.
    /// </summary>
    private float speed = 1.5f;
    /// <summary>
    /// Seconds stage 3 waits before firing.
    /// </summary>
    private float launchPawnDelay = 1.0f;
    private float launchPawnTimer;
    private GameObject launchPawn;
    private GameObject specialMoveActor;
    /// <summary>
    /// Current step of the OnUpdate stage machine; stage 1 jumps straight to 3, so 2 is never used.
    /// </summary>
    private int specialMoveAnimationStage = 0;
    private string[] specialMoveAnimationName;
    private Vector3 launchPawnStartPosition;
    private Vector3 launchVelocity;
    
    public Rook() {
    }
    
    public override void CreateInitialMoveList() {
        moveList = GetMoveListForRook();
    }
    
    public override ArrayList GetMoveList() {
        return moveList;
    }
    
    protected override void ShowMoveOptions() {
        // The override set in UseSpecialMoveWithChessPiece swaps ordinary move icons for icons on
        // special-move targets.
        if (specialRookMoveOverride == false) {
            foreach (PotentialMove pm in GetMoveList()) {
                CreateTouchIconAtXY(pm.x, pm.y);
            }
        } else {
            foreach (PotentialMove pm in GetTargetsForRookSpecialMove()) {
                CreateTouchIconAtXY(pm.x, pm.y);
            }
        }
    }
    
    protected override void TryToUseSpecialMoveOnPawn(ChessPiece pawn) {
        // Unity's bool test on pawn rejects null or destroyed objects; only the player's own pawns
        // qualify, and only when at least one special target exists.
        if (pawn && pawn.IsPawn() && pawn.playerID.Equals(playerID)) {
            if (GetTargetsForRookSpecialMove().Count != 0) {
                pawn.SpecialMoveLinkWithChessPiece(this);
            }
        }
    }
    
    protected override void UseSpecialMoveWithChessPiece(ChessPiece pawn) {
        // The pawn leaves the board as if the rook took it; selection is cleared before the
        // override is set, and Reselect then shows the special targets.
        pawn.CapturedBy(this);
        scenario.DeselectAllChessPieces();
        scenario.SpecialMoveActivatedForChessPiece(this);
        specialRookMoveOverride = true;
        Reselect();
    }
    
    protected override void UseSpecialMoveOnChessPiece(ChessPiece chessPiece) {
        targetPiece = chessPiece;
        
        // The actor is spawned at the rook and turned toward the target at its own height, so it
        // only turns about the vertical axis.
        specialMoveActor = (GameObject)Instantiate(RookSpecialMoveObject, transform.position, RookSpecialMoveObject.transform.rotation);
        specialMoveActor.BroadcastMessage("SetOwnedByPlayerID", playerID, SendMessageOptions.DontRequireReceiver);
        Vector3 targetPosition = new Vector3(targetPiece.transform.position.x, specialMoveActor.transform.position.y, targetPiece.transform.position.z);
        specialMoveActor.transform.LookAt(targetPosition);
        specialMoveAnimationName = new string[5];
        specialMoveAnimationName[0] = "Rook_Special_Closed";
        specialMoveAnimationName[1] = "Rook_Special_Opening";
        specialMoveAnimationName[2] = "Rook_Special_Open";
        specialMoveAnimationName[3] = "Rook_Special_Firing";
        specialMoveAnimationName[4] = "Rook_Special_Closing";
        specialMoveAnimationStage = 0;
        // Read after the LookAt so the launch point follows the actor's new facing; the projectile
        // and particles start here.
        launchPawnStartPosition = specialMoveActor.transform.Find("_Tag").position;
        specialMoveActor.animation.Play(specialMoveAnimationName[0]);
        // The rook is hidden while the actor stands in for it; stage 5 restores the renderer, but
        // the collider returns only in pawnProjectileComplete.
        renderer.enabled = false;
        collider.enabled = false;
        
        targetPiece.PrepareToBeCapturedBy(this, false);
        scenario.EnterScenarioState(ScenarioState.WaitingForMove);
        // Timer and flags are reset here so each use of the special move starts the stage machine
        // cleanly.
        launchPawnTimer = launchPawnDelay;
        isLaunchingPawn = true;
        hasFiringSoundPlayed = false;
    }
    
    public override bool CanCaptureChessPieceIfItMovedToXY(ChessPiece targetPiece, int boardX, int boardY) {
        if (boardX == x && boardY == y) {
            return false;
        }
        // Only straight lines count; blockers are gathered as in the queen's check, with
        // targetPiece ignored.
        if (HasOrthogonalPathToXY(boardX, boardY) == false) {
            return false;
        }
        
        ArrayList blockingPieces = new ArrayList();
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
        // Reads the stored move list, not the live board.
        foreach (PotentialMove pm in moveList) {
            if (pm.x == targetX && pm.y == targetY) {
                return true;
            }
        }
        return false;
    }
    
    public override bool CouldCaptureEnemyAtXY(int boardX, int boardY) {
        if (x == boardX && y == boardY) {
            return false;
        }
        if (CanCaptureOnXAxis(boardY)) {
            return true;
        }
        if (CanCaptureOnYAxis(boardX)) {
            return true;
        }
        return false;
    }
    
    public override ArrayList GetPathToXY(int boardX, int boardY) {
        // Unlike the queen, the move list is not consulted first.
        return GetOrthogonalPathToXY(boardX, boardY);
    }
    
    protected override void OnUpdate() {
        // The stages run on until the actor is gone, even if the shot completes first.
        if (isLaunchingPawn || specialMoveActor) {
            switch (specialMoveAnimationStage) {
                case 0: // Start playing Opening Animation
                    AudioUI.Instance.Play(AudioEffectName.RookSpecialOpening);
                    // The opening sound and clip start in the same frame, then stage 1 waits for
                    // the clip.
                    specialMoveActor.animation.Play(specialMoveAnimationName[1]);
                    specialMoveAnimationStage = 1;
                    break;
                case 1: // Finished playing Opening Animation
                    // When the opening clip ends, "Open" plays while stage 3 counts down.
                    if (!specialMoveActor.animation.isPlaying) {
                        specialMoveActor.animation.Play(specialMoveAnimationName[2]);
                        specialMoveAnimationStage = 3;
                    }
                    break;
                case 3: // Start playing Firing Animation
                    // With launchPawnDelay 1.0 and the 0.4 preload, the firing sound plays 0.6 s
                    // into the wait and the shot follows at 1.0 s.
                    launchPawnTimer -= Time.deltaTime;
                    if (!hasFiringSoundPlayed && launchPawnTimer <= preloadFiringSoundTime) {
                        AudioUI.Instance.Play(AudioEffectName.RookSpecialFiring);
                        hasFiringSoundPlayed = true;
                    }
                    if (launchPawnTimer <= 0.0f) {
                        // The projectile starts at the launch point taken at spawn, faces the
                        // target at launch height and is linked to this rook.
                        launchPawn = (GameObject)Instantiate(PawnProjectile, launchPawnStartPosition, PawnProjectile.transform.rotation);
                        Vector3 targetPosition = new Vector3(targetPiece.transform.position.x, launchPawnStartPosition.y, targetPiece.transform.position.z);
                        launchPawn.transform.LookAt(targetPosition);
                        launchPawn.GetComponent<PawnProjectile>().SetParentRook(this);
                        Vector3 aimPoint = new Vector3(targetPiece.transform.position.x, launchPawn.transform.position.y, targetPiece.transform.position.z);
                        // Velocity is the whole offset times speed, so flight time is fixed: a
                        // target 3 units away gets 4.5 units/s, one 6 away gets 9, and both take
                        // about 0.67 s.
                        velocity = (aimPoint - launchPawn.transform.position) * speed;
                        launchPawn.rigidbody.velocity = velocity;
                        
                        specialMoveActor.animation.Play(specialMoveAnimationName[3]);
                        // Shrinking after the velocity is set leaves the velocity unchanged.
                        launchPawn.transform.localScale *= 0.3f;
                        Instantiate(RookSpecialFiringParticles, launchPawnStartPosition, RookSpecialFiringParticles.transform.rotation);
                        specialMoveAnimationStage = 4;
                        // A camera object named "BoardCamera" with a BoardCamera component must
                        // exist.
                        GameObject.Find("BoardCamera").GetComponent<BoardCamera>().Shake();
                    }
                    break;
                case 4: // Finished the Firing Animation
                    // The closing sound and clip wait until the firing clip ends.
                    if (!specialMoveActor.animation.isPlaying) {
                        AudioUI.Instance.Play(AudioEffectName.RookSpecialClosing);
                        specialMoveActor.animation.Play(specialMoveAnimationName[4]);
                        specialMoveAnimationStage = 5;
                    }
                    break;
                case 5: // Finished playing Closing Animation
                    if (!specialMoveActor.animation.isPlaying) {
                        // Once the actor is gone and isLaunchingPawn is cleared, the OnUpdate
                        // guard fails; until then stage 6 idles.
                        Destroy(specialMoveActor);
                        renderer.enabled = true;
                        specialMoveAnimationStage = 6;
                    }
                    break;
                case 6: // Stop Playing Animations
                    break;
            }
        }
    }
    
    public void pawnProjectileComplete() {
        // Later calls do nothing; only the first restores the collider and reports the move
        // finished.
        if (isLaunchingPawn) {
            isLaunchingPawn = false;
            collider.enabled = true;
            scenario.MoveCompleted();
        }
    }
    
    /// <summary>
    /// Scans outward along the rook's row both ways, then its column both ways. A true result from
    /// AddCaptureMoveForXY ends that direction; otherwise any occupied square ends it, except a
    /// pawn directly beside the rook, which the scan passes over. For example, a rook at x 3 with a
    /// pawn at x 2 keeps scanning to x 1, but a pawn at x 1 for which AddCaptureMoveForXY returned
    /// false stops it there.
    /// </summary>
    protected ArrayList GetTargetsForRookSpecialMove() {
        ArrayList targets = new ArrayList();
        if (x != 0) {
            for (int xTemp = x - 1; xTemp >= 0; xTemp--) {
                if (AddCaptureMoveForXY(this, targets, xTemp, y) == true) {
                    break;
                } else {
                    ChessPiece theChessPieceAtXY = scenario.GetPieceAtXY(xTemp, y);
                    if (theChessPieceAtXY != null) {
                        if (theChessPieceAtXY.pieceType.Equals(PieceType.Pawn) == false) {
                            break;
                        } else {
                            if (xTemp != x - 1) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        // Skipped when the rook sits on the last index, as no square lies beyond; the column scans
        // guard their edges the same way.
        if (x != scenario.GetSizeX() - 1) {
            for (int xTemp = x + 1; xTemp < scenario.GetSizeX(); xTemp++) {
                if (AddCaptureMoveForXY(this, targets, xTemp, y) == true) {
                    break;
                } else {
                    ChessPiece theChessPieceAtXY = scenario.GetPieceAtXY(xTemp, y);
                    if (theChessPieceAtXY != null) {
                        if (theChessPieceAtXY.pieceType.Equals(PieceType.Pawn) == false) {
                            break;
                        } else {
                            if (xTemp != x + 1) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        if (y != scenario.GetSizeY() - 1) {
            for (int yTemp = y + 1; yTemp < scenario.GetSizeY(); yTemp++) {
                if (AddCaptureMoveForXY(this, targets, x, yTemp) == true) {
                    break;
                } else {
                    ChessPiece theChessPieceAtXY = scenario.GetPieceAtXY(x, yTemp);
                    if (theChessPieceAtXY != null) {
                        if (theChessPieceAtXY.pieceType.Equals(PieceType.Pawn) == false) {
                            break;
                        } else {
                            if (yTemp != y + 1) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        if (y != 0) {
            for (int yTemp = y - 1; yTemp >= 0; yTemp--) {
                if (AddCaptureMoveForXY(this, targets, x, yTemp) == true) {
                    break;
                } else {
                    ChessPiece theChessPieceAtXY = scenario.GetPieceAtXY(x, yTemp);
                    if (theChessPieceAtXY != null) {
                        if (theChessPieceAtXY.pieceType.Equals(PieceType.Pawn) == false) {
                            break;
                        } else {
                            if (yTemp != y - 1) {
                                break;
                            }
                        }
                    }
                }
            }
        }
        return targets;
    }
    
    public override bool CanCapturePieceIfOtherPieceMovesToXY(ChessPiece targetPiece, ChessPiece movingPiece, int boardX, int boardY) {
        string description = gameObject.name + ": Can I Capture [" + targetPiece.gameObject.name + "] if [" + movingPiece.gameObject.name + "] Moves To " + boardX + "," + boardY + "? ";
        int targetOriginalBoardX = targetPiece.GetX();
        int targetOriginalBoardY = targetPiece.GetY();
        bool hasFoundPath = false;
        description += GetChessPiecesBetweenMeAndXY(targetPiece.GetX(), targetPiece.GetY()).Count + " pieces between myself and target. ";
        // Same test as the queen's, but the new square only keeps blocking if it lies between
        // target and rook on a straight line.
        if (GetChessPiecesBetweenMeAndXY(targetPiece.GetX(), targetPiece.GetY()).Count == 1) {
            bool isMovingPieceBlocking = false;
            foreach (ChessPiece piece in GetChessPiecesBetweenXYAndXY(targetOriginalBoardX, targetOriginalBoardY, x, y)) {
                if (piece.Equals(movingPiece)) {
                    isMovingPieceBlocking = true;
                    break;
                }
            }
            if (isMovingPieceBlocking) {
                if (ChessPiece.IsXYBetweenPiece1AndPiece2Orthogonal(boardX, boardY, targetPiece, this) == true) {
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
    
    /// <summary>
    /// Only straight paths count, unlike the queen, which also accepts diagonals.
    /// </summary>
    public override bool HasSlidingPathToXY(int boardX, int boardY) {
        return HasOrthogonalPathToXY(boardX, boardY);
    }
}
