/*
 * Drives one piece on a grid chess board. It tracks the piece's owner and square, turns taps and
 * mouse hover into selection, moves, capture links and special-move links through the shared
 * Scenario, and animates each move. In Update a move either waits for a spawned GameActor to stop
 * or slides at a fixed velocity; when it ends, the piece is written back into the scenario grid
 * and MoveCompleted is called. Capture has two steps: a Prepare method primes the victim, then
 * CapturedBy runs on a collision or at the end of a squash, applying physics, fading the piece and
 * reporting to the scenario. Subclasses supply move generation and reuse the slide, king-step,
 * path, blocker and check-filter helpers here.
 */
using UnityEngine;
using System.Collections;

public enum PieceIfObstructed { Stop, Through, Attack }

public abstract class ChessPiece : MonoBehaviour {
	
	public PieceType pieceType;
	public int playerID;
	/// <summary>
	/// Multiplier for the extra impulse that CapturedBy adds when a capture is not a launch.
	/// </summary>
	public float impactVelocity;
	
	public GameObject outlinePiece;	
	/// <summary>
	/// SetPlayer chooses between the light and dark pairs from the profile's chess set, so player 2
	/// always gets the opposite pair to player 1.
	/// </summary>
	public Material LightMaterial;
	public Material LightOutlineMaterial;
	public Material DarkMaterial;
	public Material DarkOutlineMaterial;

	public GameObject GameActor;
	public AudioEffectName startMoveAudio;
	public AudioEffectName stopMoveAudio;
	/// <summary>
	/// The check filters below replace or prune this list in place, so they must run after it has
	/// been filled for the current position.
	/// </summary>
	protected ArrayList moveList;
	
	protected BasePiece basePiece;
	/// <summary>
	/// The piece capturing this one. The Prepare methods set it; the squash branch of Update and
	/// OnCollisionEnter read it.
	/// </summary>
	protected ChessPiece predator;
	protected GameActor gameActor;
	protected GameObject _model;
	protected GameObject _outline;
	protected GameObject _crown;

	protected bool isSelected;
	
	// FX/UI Elements
	protected GameObject _pieceEffectObject;
	protected GameObject _selectedIcon;
	protected GameObject _specialHereIcon;
	
	// Materials
	protected Material standardMaterial;
	protected Material outlineMaterial;
	protected PieceEffect pieceEffect;
	
	// Position
	protected Scenario scenario;
	public int x;
	public int y;
	/// <summary>
	/// -1 in both means no forced destination; otherwise Select shows only the icon for this
	/// square.
	/// </summary>
	protected int mustMoveToX;
	protected int mustMoveToY;
	protected float originX;
	protected float originY;
	
	protected bool UseModels = true;
	/// <summary>
	/// Link to another piece that acts on this one when this one is tapped: an enemy link captures
	/// it, an allied link applies a special move.
	/// </summary>
	protected ChessPiece targetChessPiece;
	protected CrownBase crownBase;
	protected bool launchOnCapture;
	protected bool readyToBeCaptured;
	/// <summary>
	/// While the knight, king, bishop or rook override is set, or mustMoveThisPiece is set, tapping
	/// the selected piece does not deselect it. The rook flag also makes CaptureChessPiece use the
	/// special move.
	/// </summary>
	protected bool specialPawnMoveOverride;
	protected bool specialKnightMoveOverride;
	protected bool specialBishopMoveOverride;
	protected bool specialKingMoveOverride;
	protected bool specialRookMoveOverride;
	protected bool mustMoveThisPiece;
	/// <summary>
	/// Set by a stomp. Update then waits until the predator's footprint is over this piece and
	/// starts the squash.
	/// </summary>
	protected bool capturedFromHigherPosition;
	protected bool isBeingSquashed;
	protected bool shakesCameraOnCapture;
	protected bool isPawnBlocked;
	
	// Movement
	protected Vector3 targetPosition;
	protected Vector3 velocity;
	protected Vector3 topPosition;
	protected bool isMoving;
	/// <summary>
	/// Linear moves last this many seconds, because velocity is the distance divided by it.
	/// </summary>
	private float timeToMove = 0.5f;
	
	// Death
	private bool isDying;
	/// <summary>
	/// Counts down from deathTimerMax while dying, and the remaining fraction becomes the material
	/// alpha.
	/// </summary>
	private float deathTimer;
	float deathTimerMax = 1.0f;
	
	// Touch Icon
	private ArrayList touchIcons;
	
	// Chess Piece Intro
	private ChessPieceIntro chessPieceIntro;
	
	/// <summary>
	/// Gold marks selection, red an enemy capture link, green an allied special link; plain white
	/// hover is used only for player 1.
	/// </summary>
	protected Color goldOutlineColor = new Color(246f/255f, 227f/255f, 136f/255f, 1f);
	protected Color redOutlineColor = new Color(255f/255f, 89f/255f, 74f/255f, 1f);
	protected Color greenOutlineColor = new Color(154f/255f, 209f/255f, 186f/255f, 1f);

	// Special Moves
	public bool isReadyToPlay = false;
	protected bool canUseSpecialMove;
	protected bool waitingToDrop;
	
	protected bool isWithered;
	
	protected abstract void TryToUseSpecialMoveOnPawn(ChessPiece pawn);	
	protected abstract void ShowMoveOptions();
	protected abstract void UseSpecialMoveWithChessPiece(ChessPiece chessPiece);
	public abstract bool CanCaptureXY(int targetX, int targetY );
	public abstract ArrayList GetPathToXY(int boardX, int boardY);	
	/// <summary>
	/// Default capture path equals the move path. AdjustMoveListToProtectKing uses it to find
	/// squares that block a threat.
	/// </summary>
	public virtual ArrayList GetCapturePathToXY(int boardX, int boardY) {
		return GetPathToXY(boardX, boardY);
	}
	public abstract bool CouldCaptureEnemyAtXY(int boardX, int boardY);
	
	public abstract bool CanCaptureChessPieceIfItMovedToXY(ChessPiece targetPiece, int boardX, int boardY);
	
	public abstract void CreateInitialMoveList();
	public abstract ArrayList GetMoveList();
	
	protected virtual void OnAwake() {
		
	}
	
	protected virtual void UseSpecialMoveOnChessPiece(ChessPiece chessPiece) {
		Debug.Log("This does nothing unless overridden");
	}
	
	/// <summary>
	/// With this default, AvoidPuttingOwnKingInCheck never removes a move on account of this piece
	/// type.
	/// </summary>
	public virtual bool CanCapturePieceIfOtherPieceMovesToXY(ChessPiece targetPiece, ChessPiece movingPiece, int boardX, int boardY) {
		return false;
	}
	
	private void Awake() {

		// BasePiece must exist in the scene, since GetComponent is called on the Find result
		// directly. Scenario is optional here and stays null without a tagged object.
		basePiece = GameObject.Find("BasePiece").GetComponent<BasePiece>();
		mustMoveToX = -1;
		mustMoveToY = -1;
		if (GameObject.FindGameObjectWithTag("Scenario"))
			scenario = GameObject.FindGameObjectWithTag("Scenario").GetComponent<Scenario>();
		// touchIcons is created before OnAwake so subclass setup can already add icons.
		touchIcons = new ArrayList();
		OnAwake();
	}
	
	private void Start() {
		// Starts the fade timer full so a later capture fades over the whole deathTimerMax.
		deathTimer = deathTimerMax;
	}
		
	protected virtual void OnUpdate() {
		
	}

	private void Update() {
		if (isReadyToPlay) {
			if (isMoving) {
				if(gameActor) {
					// The actor has stopped: snap onto the destination's top, register in the
					// grid, show the mesh again, drop the actor, re-parent the crown and clear any
					// forced destination. Only then is MoveCompleted called, so the scenario sees
					// the final square.
					if(!gameActor.IsMoving()) {
						scenario.SetPieceAtXY(this, x, y);
						transform.position = scenario.GetBoardSpaces()[x, y].GetTopPosition();
						isMoving = false;

						SetMeshVisible(true);
						Destroy(gameActor.gameObject);
						if (_crown)
							SetCrownObject(_crown);

						mustMoveToX = -1;
						mustMoveToY = -1;
						scenario.MoveCompleted();
					} else {
						// While the actor animates, the unparented crown follows its head bone,
						// offset 0.4 along the head's negative right axis.
						if(_crown && gameActor.transform.Find("Armature/Root/Base/Body/Head")) {
							Transform head = gameActor.transform.Find("Armature/Root/Base/Body/Head");
							_crown.transform.position = head.position + head.right * -0.4f;
						}
					}
					
				} else {				
					// The move stops once the remaining distance is smaller than one frame's step,
					// then snaps to the target. Example: speed 4 units/s at deltaTime 0.02 gives a
					// 0.08 threshold, so it never overshoots by more than a frame.
					transform.position += velocity * Time.deltaTime;
					if(Vector3.Distance(transform.position, targetPosition) < velocity.magnitude*Time.deltaTime) {
						scenario.SetPieceAtXY(this, x, y);
						transform.position = targetPosition;				
						mustMoveToX = -1;
						mustMoveToY = -1;
						isMoving = false;
						
						// Any attack collider attached for a capture is removed once the slide
						// ends.
						if (gameObject.GetComponent<AttackCollision>()) {
							gameObject.GetComponent<AttackCollision>().Despawn();
						}
						
						scenario.MoveCompleted();
					}
				}
			}		
			// -- Death --
			if (isDying) {
				deathTimer -= Time.deltaTime;
				// Example: 0.25 s into a 1 s fade, deathTimer is 0.75 and every material's alpha
				// becomes 0.75.
				float alphaPct = deathTimer / deathTimerMax;
				foreach(Material m in renderer.materials) {
					Color c = m.color;
					c.a = alphaPct;
					m.color = c;
				}
				// -- Destroy self if dead --
				if (deathTimer <= 0) {
					Destroy(gameObject);
				}
			// -- Being squashed --
			} else if (isBeingSquashed) {
				// yScale is half the ratio of the predator's height above this base to this
				// piece's top height, capped at 1. Example: predator 0.3 up and top 1.0 up gives
				// 0.15, and xzScale is 1 + 0.85 × 0.25 = 1.2125, flattening the piece as the
				// predator lands.
				Vector3 distFromPredator = predator.GetBasePosition() - GetBasePosition();
				Vector3 distFromSelf = topPosition - GetBasePosition();
				float yScale = Mathf.Min(1f, distFromPredator.y / distFromSelf.y / 2f);
				float xzScale = 1f + ((1f - yScale) * 0.25f);
				if (gameActor) {
					gameActor.transform.localScale = new Vector3(xzScale, yScale, xzScale);
				} else {
					// Without an actor the piece's own height runs along its local z axis, so y
					// and z are swapped in the scale.
					transform.localScale = new Vector3(xzScale, xzScale, yScale);
				}
				// At 10% height the squash finishes and the capture is applied.
				if (yScale <= 0.1) {
					CapturedBy(predator);
					// A king is not faded out, so the squash ends here and the capture counts once.
					isBeingSquashed = false;
					capturedFromHigherPosition = false;
				}
			} else if (capturedFromHigherPosition) {
				// Footprints are compared in the XZ plane only. Within 0.1 units the squash
				// starts, and the capture sound plays once because isBeingSquashed then takes
				// precedence.
				Vector2 predatorFootprint = new Vector2(predator.GetBasePosition().x, predator.GetBasePosition().z);
				Vector2 myFootprint = new Vector2(transform.position.x, transform.position.z);
				if (Vector2.Distance(predatorFootprint, myFootprint) < 0.1f) {
					isBeingSquashed = true;
					AudioUI.Instance.Play(AudioEffectName.Capture);
				}
			}	
		} else if (chessPieceIntro) {
			// The intro counts as done when it is neither moving nor waiting to drop.
			if (!chessPieceIntro.isMoving && !chessPieceIntro.isWaiting) {
				isReadyToPlay = true;
			}
		} else {
			// Pieces placed without a drop intro become playable on their first frame.
			if (isReadyToPlay == false) {
				isReadyToPlay = true;
			}
		}
		// Subclass per-frame logic runs every frame, whether or not the piece is ready.
		OnUpdate();
	}
	
	/// <summary>
	/// With models on, the model is parented to this piece and the piece's own renderer is hidden.
	/// </summary>
	public void SetSprite() {
		if(UseModels) {
			_model.transform.parent = transform;
			renderer.enabled = false;
		}
	}
	
	// --- User Input/Interaction ---
	public void Reselect() {
		OnTap(true);
	}
	
	public void OnTap() {
		OnTap(false);	
	}
	
	/// <summary>
	/// forceSelection bypasses the scenario's permission check. Dying pieces ignore taps. A
	/// selected piece deselects unless an override or mustMoveThisPiece locks it. An unselected
	/// piece with a link hands the tap to the linked piece. Otherwise it selects only when the
	/// scenario lets it move and no other piece holds the special move.
	/// </summary>
	public void OnTap(bool forceSelection) {		
		
		if(scenario.CanSelectPiece(this) || forceSelection) {
			if(isDying == false) {
				if(isSelected) {
					if(!specialKnightMoveOverride && !specialKingMoveOverride && !specialBishopMoveOverride && !specialRookMoveOverride && !mustMoveThisPiece) {
						AudioUI.Instance.Play(AudioEffectName.Deselect);
						scenario.ClearActiveChessPiece();
						scenario.DeselectAllChessPieces();
					}
				} else {
					if (targetChessPiece) {
						if (targetChessPiece.playerID != playerID) {
							// The linked piece is the actor here: it captures or applies its
							// special move to this piece.
							targetChessPiece.CaptureChessPiece(this);
						} else {
							targetChessPiece.UseSpecialMoveWithChessPiece(this);
						}
					} else {
						if (scenario.CanMovePiece(this)) {
							if (scenario.GetSpecialMovePiece() == null || scenario.GetSpecialMovePiece().Equals(this))
								Select();
						}
					}
				}			
			}
		}
	}
	
	/// <summary>
	/// All pieces are deselected first, so only one piece at a time has icons and the gold outline.
	/// </summary>
	public void Select() {
		scenario.DeselectAllChessPieces();
		isSelected = true;
		
		if (mustMoveToX != -1 && mustMoveToY != -1) {
			CreateTouchIconAtXY(mustMoveToX, mustMoveToY);
		} else {
			ShowMoveOptions();
			if (canUseSpecialMove) {
				ShowSpecialMoveOptions();
			}
		}
		
		scenario.SetActiveChessPiece(this);
		
		UseOutlineMaterial(goldOutlineColor, 0.002f);
		
		AudioUI.Instance.Play(AudioEffectName.Select);
	}

	private void UseOutlineMaterial(Color outlineColor, float outlineSize) {
		outlineMaterial.SetColor("_OutlineColor", outlineColor);
		outlineMaterial.SetFloat("_Outline", outlineSize);
		SetMaterial(outlineMaterial);
		if (crownBase) {
			crownBase.UseOutlineMaterial(outlineColor, outlineSize);
		}
	}

	private void UseStandardMaterial() {
		SetMaterial(standardMaterial);
		if (crownBase) {
			crownBase.UseStandardMaterial();
		}
	}
	
	/// <summary>
	/// Destroys every icon this piece owns, including special icons other pieces placed in its
	/// list, and drops its link.
	/// </summary>
	public void Deselect() {
		isSelected = false;
		targetChessPiece = null;
		foreach (GameObject g in touchIcons) {
			Destroy(g);
		}
		touchIcons = new ArrayList();

		if (renderer) { 
			renderer.material = standardMaterial;
		} else {
			foreach (Transform child in transform) {
				if (child.gameObject.renderer) {
					child.gameObject.renderer.material = standardMaterial;
				} 
			}
		}
	}
	
	/// <summary>
	/// The icon sits 0.01 above the space's top. Returns true only for an open square. An enemy
	/// square gets a capture icon and is linked back to this piece, so tapping the enemy captures
	/// it; that case, and an allied square, return false.
	/// </summary>
	protected bool CreateTouchIconAtXY(int touchX, int touchY) {
		Vector3 position = scenario.GetBoardSpaces()[touchX, touchY].GetTopPosition();
		position += Vector3.up * 0.01f;
		if(scenario.IsSpaceOpenAtXY(touchX, touchY)) {
			GameObject touchIcon = (GameObject) Instantiate(basePiece.TouchHereIcon, position, basePiece.TouchHereIcon.transform.rotation);	
			touchIcon.GetComponent<ActionIcon>().SetActiveChessPiece(this);
			touchIcon.GetComponent<ActionIcon>().SetMoveToXY(touchX, touchY);
			touchIcons.Add(touchIcon);
			return true;
		} else if (scenario.GetPieceAtXY(touchX, touchY)) {
			ChessPiece pieceAtTouch = scenario.GetPieceAtXY(touchX, touchY);
			if (pieceAtTouch.playerID != playerID) {
				GameObject captureIcon = (GameObject) Instantiate(basePiece.CaptureHereIcon, position, basePiece.CaptureHereIcon.transform.rotation);	
				touchIcons.Add(captureIcon);
				pieceAtTouch.CaptureMoveWithChessPiece(this);
			}
		}		
		return false;
	}
	
	/// <summary>
	/// Example: with a Light set, player 1 gets the light materials and player 2 the dark ones.
	/// Player 2 is also turned 180 degrees about world Y to face the other side.
	/// </summary>
	public void SetPlayer(int num) {
		playerID = num;
		if(playerID == 2) {
			if (Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Light)) {
				standardMaterial = DarkMaterial;
				outlineMaterial = DarkOutlineMaterial;
			} else {
				standardMaterial = LightMaterial;
				outlineMaterial = LightOutlineMaterial;
			}
			transform.Rotate(new Vector3(0, 180, 0), Space.World);
			
		} else {
			if (Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Light)) {
				standardMaterial = LightMaterial;
				outlineMaterial = LightOutlineMaterial;
			} else {
				standardMaterial = DarkMaterial;
				outlineMaterial = DarkOutlineMaterial;
			}
		}
		UseStandardMaterial();

		// The name includes x and y as they are at the time of this call.
		gameObject.name = "ChessPiece P" + playerID + " " +pieceType + " " + x + "-" + y;	
		
		if (transform.Find("CrownBase(Clone)")) {
			transform.Find("CrownBase(Clone)").GetComponent<CrownBase>().SetPlayerID(num);
		}
		
	}
	
	public void SetPieceType(PieceType newType) {
		pieceType = newType;
		SetSprite();
	}
	
	/// <summary>
	/// Puts the piece on the space's top at once. With dropDown a ChessPieceIntro is added, and
	/// Update polls it before setting isReadyToPlay.
	/// </summary>
	public void StartAtXY(int x, int y, float originX, float originY, bool dropDown) {	
		this.x = x;
		this.y = y;
		this.originX = originX;
		this.originY = originY;
		transform.position = scenario.GetBoardSpaces()[x, y].GetTopPosition();
		if (dropDown) {
			gameObject.AddComponent(typeof(ChessPieceIntro));
			chessPieceIntro = gameObject.GetComponent<ChessPieceIntro>();
			chessPieceIntro.StartMoving(x, y, originX, originY, dropDown);
		}
	}
	
	public void MoveToXY(int boardX, int boardY) {
		MoveToXY(boardX, boardY, null);
	}

	/// <summary>
	/// Capture by a slide to the target. This piece takes the target's coordinates, the target's
	/// square is cleared and the target is primed to be launched. The transform jumps to the target
	/// while the actor animates; Update registers the square when the actor stops.
	/// </summary>
	public void ExecuteTargetChessPiece(ChessPiece targetChessPiece, Scenario scenario) {
		scenario.ClearLabelsOnObject(gameObject);
		
		foreach (GameObject g in touchIcons) {
			Destroy(g);
		}
		touchIcons = new ArrayList();
		
		this.x = targetChessPiece.GetX();
		this.y = targetChessPiece.GetY();
		scenario.ClearSpaceAtXY(x, y);		

		targetChessPiece.PrepareToBeCapturedBy(this, true);
		
		UseStandardMaterial();
		isMoving = true;
		scenario.EnterScenarioState(ScenarioState.WaitingForMove);
		
		if (_crown) {
			_crown.transform.parent = null;
		}
		
		SetMeshVisible(false);
		
		gameActor = ((GameObject)Instantiate(GameActor, transform.position, GameActor.transform.rotation)).GetComponent<GameActor>();
		gameActor.SetStartMovingAudio(startMoveAudio);
		gameActor.SetStopMovingAudio(stopMoveAudio);
		gameActor.SetOwnedByPlayerID(playerID);
		transform.position = targetChessPiece.transform.position;
		// Marks this piece so the victim's CapturedBy shakes the camera fully and plays the whack
		// sound.
		SetShakesCameraOnCapture(true);
		gameActor.ExecuteSlideToChessPiece(targetChessPiece, scenario);	
	}
		
	public void MoveToXY(int boardX, int boardY, ChessPiece targetChessPiece) {
	
		// Appends one line per move to the scenario's text log.
		scenario.moveLog += "Player " + playerID + ": " + pieceType + " " + x + "," + y + " moves to " + boardX + "," + boardY + "\n";
		
		scenario.ClearLabelsOnObject(gameObject);
		int startX = x;
		int startY = y;
		// The path is computed before x and y change, because GetPathToXY measures from the
		// current square.
		ArrayList path = GetPathToXY(boardX, boardY);
		
		foreach (GameObject g in touchIcons) {
			Destroy(g);
		}
		touchIcons = new ArrayList();
		
		// The old square is freed now, but the new square is registered only when Update sees the
		// move finish.
		scenario.ClearSpaceAtXY(x, y);
		x = boardX;
		y = boardY;
		
		// After any ordinary move the pawn override is set and the knight, king and bishop
		// overrides are cleared.
		specialPawnMoveOverride = true;
		specialKnightMoveOverride = false;
		specialKingMoveOverride = false;
		specialBishopMoveOverride = false;
		
		UseStandardMaterial();
		isMoving = true;
		scenario.EnterScenarioState(ScenarioState.WaitingForMove);
		
		if(GameActor) {		
			// The crown is unparented before the mesh is hidden, because SetMeshVisible would also
			// hide it as a child.
			if (_crown) {
				_crown.transform.parent = null;
			}
			
			SetMeshVisible(false);
			
			gameActor = ((GameObject) Instantiate(GameActor, transform.position, GameActor.transform.rotation)).GetComponent<GameActor>();
			gameActor.SetStartMovingAudio(startMoveAudio);
			gameActor.SetStopMovingAudio(stopMoveAudio);
			gameActor.SetOwnedByPlayerID(playerID);
			if (isWithered) {
				// A withered piece's actor gets the piece's scale with y and z swapped, matching
				// the piece's z-up height axis.
				gameActor.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.z, transform.localScale.y);
			}
			gameActor.MoveFromBoardSpaceXYToXY(this, startX, startY, path, boardX, boardY, targetChessPiece, scenario);
		} else {
			// Linear fallback: velocity is chosen so the trip takes timeToMove seconds.
			targetPosition = scenario.GetBoardSpaces()[boardX, boardY].GetTopPosition();
			velocity = (targetPosition - transform.position) / timeToMove;
			// -- Target Check --
			if (targetChessPiece != null) {
				// The target is primed without launch. The mesh collider is removed and the attack
				// collider attached, so the capture comes from OnCollisionEnter on the target.
				targetChessPiece.PrepareToBeCapturedBy(this, false);
				if (gameObject.GetComponent<MeshCollider>()) {
					Destroy(gameObject.GetComponent<MeshCollider>());
				}
				if (gameObject.GetComponent<AttackCollision>()) {
					gameObject.GetComponent<AttackCollision>().AttachToTransformAtPosition(transform.position, transform);
				}
				
			}
		}
	}
	
	/// <summary>
	/// Out-of-range targets push the piece off the board from its current edge square instead of
	/// moving it.
	/// </summary>
	public void ForceMoveToXY(int x, int y) {
		if (x < 0 || x >= scenario.GetSizeX() || y < 0 || y >= scenario.GetSizeY())	{
			FallOffBoard();
		} else {
			scenario.moveLog += "Player " + playerID + ": " + pieceType + " " + this.x + "," + this.y + " is forced to move to " + x + "," + y + "\n";

			scenario.ClearSpaceAtXY(this.x, this.y);
			this.x = x;
			this.y = y;
			
			// Example: originX −3.5 and x 2 give world x −1.5; the height is fixed at −0.5. The
			// grid is updated now, and Update registers it again and calls MoveCompleted when the
			// slide ends.
			targetPosition = new Vector3(originX + x, -0.5f, originY + y);
			velocity = (targetPosition - transform.position) / timeToMove;
			isMoving = true;
			scenario.SetPieceAtXY(this, x, y);
		}
	}
	
	public virtual bool HasSlidingPathToXY(int boardX, int boardY) {
		return false;
	}
	
	/*********** SPECIAL ABILITIES ***********/
	
	public virtual bool IsReadyToUseSpecialAbility() {
		return false;
	}
	
	public virtual void ResetSpecialAbilityTimer() {
	}
	
	public virtual PotentialMove GetSpecialAbilityMove() {
		return null;
	}
	
	public int GetX() {
		return x;
	}
	
	public int GetY() {
		return y;
	}
	
	// --- Death ---

	public void CapturedBy(ChessPiece predator) {
		// readyToBeCaptured is cleared first, so further collisions in OnCollisionEnter cannot
		// capture the piece twice.
		readyToBeCaptured = false;
		scenario.moveLog += "Player " + predator.playerID + ": " + predator.pieceType + " captures " + pieceType + " at " + x + "," + y + "\n";
		UseStandardMaterial();
		if (gameActor) {			
			Destroy(gameActor.gameObject);
		}

		// Same owner means a sacrifice: the square is freed here, particles fly toward the
		// predator and the piece fades.
		if(predator.playerID == playerID) {
			AudioUI.Instance.Play(AudioEffectName.Sacrifice);
			scenario.ClearSpaceAtXY(x, y);
			ParticleSystem vfx = ((GameObject) Instantiate(basePiece.SacrificeParticles, transform.position + Vector3.up * 0.5f, Quaternion.identity)).GetComponent<ParticleSystem>();
			vfx.transform.LookAt(predator.transform.position + Vector3.up * 0.5f);
			float distance = Vector3.Distance(transform.position, predator.transform.position);
			// Particles should arrive as they expire. Example: distance 2 and lifetime 0.5 give
			// speed 4.
			vfx.startSpeed = distance / vfx.startLifetime;
			renderer.material = basePiece.CapturedMaterial;
			isDying = true;
			scenario.BroadcastEventToInstructionalMessages(this, PieceEvent.Sacrificed, playerID);
			
			Metrics.Instance.NotePieceSacrified();
		} else {
			// A predator flagged to shake gives a full shake; a stomp without that flag gives a
			// 0.3 shake.
			if (predator.ShakesCameraOnCapture()) {
				if (GameObject.Find("BoardCamera")) {
					GameObject.Find("BoardCamera").GetComponent<BoardCamera>().Shake();
				}
			} else if (GameObject.Find("BoardCamera") && capturedFromHigherPosition) {
				GameObject.Find("BoardCamera").GetComponent<BoardCamera>().Shake(0.3f);
			}
			// Stomped victims get no knockback; others are pushed away from the predator, and a
			// launch also adds 4 units of upward impulse.
			if (!capturedFromHigherPosition) {
				if (predator.ShakesCameraOnCapture()) {
					AudioUI.Instance.Play(AudioEffectName.Whack);
				} else {
					AudioUI.Instance.Play(AudioEffectName.Capture);
				}
				Vector3 force = transform.position - predator.transform.position;
				force.Normalize();
				if (launchOnCapture) {
					force *= 3;
					force += Vector3.up * 4;
				} else {
					force *= 3;
					// Extra push from the horizontal offset plus this piece's absolute height,
					// scaled by impactVelocity. The piece needs a Rigidbody here, which
					// PrepareToBeCapturedBy ensures.
					Vector3 force2 = new Vector3(transform.position.x - predator.transform.position.x,
					                             transform.position.y,
					                              transform.position.z - predator.transform.position.z);

					gameObject.rigidbody.AddForce(force2 * impactVelocity, ForceMode.Impulse);

				}
				gameObject.rigidbody.AddForce(force, ForceMode.Impulse);
			}
			// Kings keep their material and never fade or self-destroy.
			if (!pieceType.Equals(PieceType.King)) {
				renderer.material = basePiece.CapturedMaterial;
				isDying = true;
			}
			scenario.BroadcastEventToInstructionalMessages(this, PieceEvent.Captured, playerID);
		}
		
		// The scenario is told of every capture, sacrifice or not.
		scenario.PieceCaptured(pieceType, playerID);				
	}
	
	/// <summary>
	/// Frees the square and flags a capture from above. Update then squashes the piece when the
	/// predator lands on it. readyToBeCaptured is also set, so a collision can trigger the capture
	/// too.
	/// </summary>
	public void PrepareToBeStompedBy(ChessPiece predator) {
		UseStandardMaterial();
		scenario.ClearLabelsOnObject(gameObject);
		scenario.ClearSpaceAtXY(x, y);
		
		capturedFromHigherPosition = true;
		if (GameActor) {
			SetMeshVisible(false);
			gameActor = ((GameObject)Instantiate(GameActor, transform.position, GameActor.transform.rotation)).GetComponent<GameActor>();
			// The actor's colour follows the same player and chess-set rule as SetPlayer.
			if(playerID == 2) {
				if (Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Light)) {
					gameActor.UseDarkMaterial();
				} else {
					gameActor.UseLightMaterial();
				}
			} else {
				if (Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Light)) {
					gameActor.UseLightMaterial();
				} else {
					gameActor.UseDarkMaterial();
				}
			}

			Vector3 target = predator.gameObject.transform.position;
			// The target is flattened to the actor's own height so LookAt only turns it about the
			// vertical axis.
			target = new Vector3(target.x, gameActor.transform.position.y, target.z);
			gameActor.transform.LookAt(target);
			
			gameActor.Stomped();
		}
		this.predator = predator;
		readyToBeCaptured = true;
	}
		
	public void PrepareToBeCapturedBy(ChessPiece predator, bool launchOnCapture) {
		this.predator = predator;
		this.launchOnCapture = launchOnCapture;
		UseStandardMaterial();
		scenario.ClearLabelsOnObject(gameObject);
		scenario.ClearSpaceAtXY(x, y);
		// A Rigidbody is needed for OnCollisionEnter to fire and for the knockback in CapturedBy.
		if(!gameObject.GetComponent<Rigidbody>())
			gameObject.AddComponent<Rigidbody>();
		readyToBeCaptured = true;
	}
	
	void OnCollisionEnter(Collision collision) {
		// Only collisions with pieces or actors count, and only after a Prepare method has primed
		// this piece.
		if (collision.gameObject.tag.Equals("ChessPiece") || collision.gameObject.tag.Equals("Actor")) {
			if (readyToBeCaptured) {
				
				// Remove collider from dead actors
				if (collision.transform.root.gameObject.tag.Equals("Actor")) {
					foreach (Collider c in collision.gameObject.GetComponentsInChildren<Collider>()) {
						Destroy(c);
					}
				}
				CapturedBy(predator);
			}
		}
	}
		
	/*********** USER INPUT ***********/
	
	public void CaptureChessPiece(ChessPiece chessPiece) {
		if(specialRookMoveOverride){ 
			UseSpecialMoveOnChessPiece(chessPiece);
			specialRookMoveOverride = false;
		} else {		
			int x = chessPiece.GetX();
			int y = chessPiece.GetY();
			MoveToXY(x, y, chessPiece);
			specialPawnMoveOverride = true;
			specialKnightMoveOverride = false;
			specialBishopMoveOverride = false;
			specialKingMoveOverride = false;
		}
	}
	
	/// <summary>
	/// Later edge checks override earlier ones. Example: on an 8×8 board, the corner (0,0) falls
	/// back and (7,7) falls forward. A piece that is not on an edge only logs.
	/// </summary>
	public void FallOffBoard() {
		Vector3 vector = Vector3.zero;
		
		if (x == 0) {
			vector = Vector3.left;
		}
		if (x == (scenario.GetSizeX() - 1)) {
			vector = Vector3.right;
		}
		if (y == 0) {
			vector = Vector3.back;
		}
		if (y == (scenario.GetSizeY() - 1)) {
			vector = Vector3.forward;
		}
		if (vector.Equals(Vector3.zero)) {
			Debug.Log("ERROR: Could not piece " + gameObject.name + " off board as it is not at an edge");
		} else {
			scenario.moveLog += "Player " + playerID + ": " + pieceType + " at " + x + "," + y + " pushed off board!\n";
			scenario.ClearSpaceAtXY(x, y);
			// The capture is reported before the physics push, and the square is freed so other
			// pieces can enter it.
			scenario.PieceCaptured(pieceType, playerID);
		
			UseStandardMaterial();
			
			gameObject.AddComponent<Rigidbody>();
			gameObject.rigidbody.AddForce(vector * 3, ForceMode.Impulse);
		
			
			if(!pieceType.Equals(PieceType.King)) {
				renderer.material = basePiece.CapturedMaterial;
				isDying = true;
			}
			scenario.BroadcastEventToInstructionalMessages(this, PieceEvent.Captured, playerID);
		}
	}
	
	public bool IsPawn() {
		if (pieceType.Equals(PieceType.Pawn)) {
			return true;
		}
		return false;
	}
	
	public bool IsKing() {
		if (pieceType.Equals(PieceType.King)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Passes the occupant, which can be null, of each of the eight neighbouring squares to the
	/// subclass.
	/// </summary>
	protected void ShowSpecialMoveOptions() {
		TryToUseSpecialMoveOnPawn(scenario.GetPieceAtXY(x, y + 1));
		TryToUseSpecialMoveOnPawn(scenario.GetPieceAtXY(x, y - 1));
		TryToUseSpecialMoveOnPawn(scenario.GetPieceAtXY(x - 1, y));
		TryToUseSpecialMoveOnPawn(scenario.GetPieceAtXY(x + 1, y));
		TryToUseSpecialMoveOnPawn(scenario.GetPieceAtXY(x - 1, y + 1));
		TryToUseSpecialMoveOnPawn(scenario.GetPieceAtXY(x + 1, y + 1));
		TryToUseSpecialMoveOnPawn(scenario.GetPieceAtXY(x - 1, y - 1));
		TryToUseSpecialMoveOnPawn(scenario.GetPieceAtXY(x + 1, y - 1));		
		
	}

	/// <summary>
	/// Returns false at once when special moves are off; otherwise returns true if any of the eight
	/// neighbours is an allied pawn.
	/// </summary>
	public bool HasSpecialMoveOptions() {
		if (!canUseSpecialMove) {
			return false;
		}
		if (IsPieceAtXYAnAlliedPawn(x, y + 1)) {
			return true;
		}
		if (IsPieceAtXYAnAlliedPawn(x, y - 1)) {
			return true;
		}
		if (IsPieceAtXYAnAlliedPawn(x - 1, y)) {
			return true;
		}
		if (IsPieceAtXYAnAlliedPawn(x + 1, y)) {
			return true;
		}
		if (IsPieceAtXYAnAlliedPawn(x - 1, y + 1)) {
			return true;
		}
		if (IsPieceAtXYAnAlliedPawn(x + 1, y + 1)) {
			return true;
		}
		if (IsPieceAtXYAnAlliedPawn(x - 1, y - 1)) {
			return true;
		}
		if (IsPieceAtXYAnAlliedPawn(x + 1, y - 1)) {
			return true;
		}		
		return false;
	}
	
	protected bool IsPieceAtXYAnAlliedPawn(int x, int y) {
		bool isPawn = false;
		if (scenario.GetPieceAtXY(x, y)) {
			isPawn = scenario.GetPieceAtXY(x, y).pieceType.Equals(PieceType.Pawn) && scenario.GetPieceAtXY(x, y).playerID == playerID;
		}
		return isPawn;
	}
	
	/// <summary>
	/// This piece links to the target, and the target records a special icon under this piece's
	/// square in its own icon list, so the target's Deselect removes it.
	/// </summary>
	public void SpecialMoveLinkWithChessPiece(ChessPiece targetChessPiece) {
		this.targetChessPiece = targetChessPiece;
		targetChessPiece.AddSpecialMoveIconBelowChessPiece(this);
	}
	
	public void AddSpecialMoveIconBelowChessPiece(ChessPiece piece) {
		Vector3 position = scenario.GetBoardSpaces()[piece.GetX(), piece.GetY()].GetTopPosition();
		position += Vector3.up * 0.01f;
		_specialHereIcon = (GameObject) Instantiate(basePiece.SpecialHereIcon, position, basePiece.SpecialHereIcon.transform.rotation);			
		touchIcons.Add(_specialHereIcon);
	}
	
	public void CaptureMoveWithChessPiece(ChessPiece targetChessPiece) {
		this.targetChessPiece = targetChessPiece;
	}
	
	//Debug Methods
	public void DebugHighlight() {
		renderer.material = basePiece.RedMaterial;
	}
	
	public void DebugDim() {
		if(playerID == 1){
			renderer.material = basePiece.WhiteMaterial;
		} else {
			renderer.material = basePiece.BlackMaterial;
		}
	}
	public bool IsMoving() {
		return isMoving;
	}
	
	public void SetCanUseSpecialMove(bool newValue) {
		canUseSpecialMove = newValue;
	}
	
	public bool CanUseSpecialMove() {
		return canUseSpecialMove;
	}
	
	public void WaitForSignalToDrop() {
		if(GetComponent<ChessPieceIntro>()) {
			GetComponent<ChessPieceIntro>().WaitToDrop();
		}	
	}
	
	/// <summary>
	/// Forward is +y for player 1 and −y for player 2. The flag changes only for pawns.
	/// </summary>
	public void CheckIfBlockedPawn() {
		if (pieceType.Equals(PieceType.Pawn)) {
			if (playerID == 1) {
				if (!scenario.IsSpaceOpenAtXY(x, (y + 1))) {
					isPawnBlocked = true;
				} else {
					isPawnBlocked = false;
				}
			} else {
				if (!scenario.IsSpaceOpenAtXY(x, (y - 1))) {
					isPawnBlocked = true;
				} else {
					isPawnBlocked = false;
				}
			}
		}
		
	}
	
	public void UseMagicSpell(MagicSpell magicSpell) {
		switch(magicSpell) {
		case MagicSpell.Enrage:
			break;
		case MagicSpell.Freeze:
			Debug.Log(magicSpell.ToString() + " has not been implemented");
			break;
		case MagicSpell.Humble:
			Debug.Log(magicSpell.ToString() + " has not been implemented");
			break;
		case MagicSpell.Revive:
			Debug.Log(magicSpell.ToString() + " has not been implemented");
			break;
		case MagicSpell.Teleport:
			Debug.Log(magicSpell.ToString() + " has not been implemented");
			break;
		case MagicSpell.Upgrade:
			Debug.Log(magicSpell.ToString() + " has not been implemented");
			break;
		}
	}
	
	/// <summary>
	/// Adds only on-board, empty squares. A false result, for an occupied or off-board square, is
	/// what stops the slide loops.
	/// </summary>
	protected bool AddMoveForXY(ChessPiece activePiece, ArrayList moveList, int x, int y) {
		if ((x >= 0) && (x < scenario.GetSizeX()) && (y >= 0) && (y < scenario.GetSizeY())) {
			ChessPiece targetPiece = scenario.GetPieceAtXY(x, y);
			if (targetPiece != null) {
				return false;
			}
			else {
				moveList.Add(new PotentialMove(this, x, y));
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Adds only squares holding a piece of a different owner than activePiece. Empty squares also
	/// return false.
	/// </summary>
	protected bool AddCaptureMoveForXY(ChessPiece activePiece, ArrayList moveList, int x, int y) {
		if ((x >= 0) && (x < scenario.GetSizeX()) && (y >= 0) && (y < scenario.GetSizeY())) {
			ChessPiece targetPiece = scenario.GetPieceAtXY(x, y);
			if (targetPiece != null) {
				if (targetPiece.playerID != activePiece.playerID) {
					moveList.Add(new PotentialMove(this, x, y, targetPiece));
					return true;
				} else {
					return false;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// A withered bishop steps only one square diagonally. Otherwise each of the four rays slides
	/// until PotentialMoveStopsSlide says stop. The ray loops bound only x; a y that leaves the
	/// board makes AddMoveForXY return false. Example: from (2,6) on 8×8, up-left visits (1,7),
	/// then (0,8) stops.
	/// </summary>
	protected ArrayList GetMoveListForBishop() {
		ArrayList localMoveList = new ArrayList();
		bool startingOnHighSpace = scenario.IsBoardSpaceHigh(x,y);
		// Withered Affect Logic
		if (isWithered) {
			AddMoveForXY(this, localMoveList, x - 1, y + 1);
			AddMoveForXY(this, localMoveList, x - 1, y - 1);
			
			AddCaptureMoveForXY(this, localMoveList, x - 1, y + 1);
			AddCaptureMoveForXY(this, localMoveList, x - 1, y - 1);
			
			AddMoveForXY(this, localMoveList, x + 1, y + 1);
			AddMoveForXY(this, localMoveList, x + 1, y - 1);
			
			AddCaptureMoveForXY(this, localMoveList, x + 1, y + 1);
			AddCaptureMoveForXY(this, localMoveList, x + 1, y - 1);
		// Normal Bishop Moves
		} else {
			// Up-Left
			if (x != 0) {
				bool droppedToLowSpaceDuringSlide = false;
				for (int i = x - 1; i >= 0; i--) {
					if (PotentialMoveStopsSlide(i, y + (x - i), startingOnHighSpace, ref droppedToLowSpaceDuringSlide, localMoveList)) {
						break;
					}
				}
			}
			
			// Up-Right
			if (x != scenario.GetSizeX() - 1) {
				bool droppedToLowSpaceDuringSlide = false;
				for (int i = x + 1; i < scenario.GetSizeX(); i++) {
					if (PotentialMoveStopsSlide(i, y + (i - x), startingOnHighSpace, ref droppedToLowSpaceDuringSlide, localMoveList)) {
						break;
					}
				}
			}		
			
			// Down-Left
			if (x != 0) {
				bool droppedToLowSpaceDuringSlide = false;
				for (int i = x - 1; i >= 0; i--) {
					if (PotentialMoveStopsSlide(i, y - (x - i), startingOnHighSpace, ref droppedToLowSpaceDuringSlide, localMoveList)) {
						break;
					}
				}
			}
			
			// Down-Right
			if (x != scenario.GetSizeX() - 1) {
				bool droppedToLowSpaceDuringSlide = false;
				for (int i = x + 1; i < scenario.GetSizeX(); i++) {
					if (PotentialMoveStopsSlide(i, y - (i - x), startingOnHighSpace, ref droppedToLowSpaceDuringSlide, localMoveList)) {
						break;
					}
				}
			}
		}
		
		return localMoveList;
	}
	
	/// <summary>
	/// Each of the eight neighbours is tried as a move and as a capture; at most one can succeed
	/// for a given square.
	/// </summary>
	protected ArrayList GetMoveListForKing() {
		ArrayList localMoveList = new ArrayList();
		AddMoveForXY(this, localMoveList, x - 1, y);
		AddMoveForXY(this, localMoveList, x - 1, y + 1);
		AddMoveForXY(this, localMoveList, x - 1, y - 1);
		AddCaptureMoveForXY(this, localMoveList, x - 1, y);
		AddCaptureMoveForXY(this, localMoveList, x - 1, y + 1);
		AddCaptureMoveForXY(this, localMoveList, x - 1, y - 1);

		AddMoveForXY(this, localMoveList, x, y + 1);
		AddMoveForXY(this, localMoveList, x, y - 1);
		AddCaptureMoveForXY(this, localMoveList, x, y + 1);
		AddCaptureMoveForXY(this, localMoveList, x, y - 1);

		AddMoveForXY(this, localMoveList, x + 1, y);
		AddMoveForXY(this, localMoveList, x + 1, y + 1);
		AddMoveForXY(this, localMoveList, x + 1, y - 1);
		AddCaptureMoveForXY(this, localMoveList, x + 1, y);
		AddCaptureMoveForXY(this, localMoveList, x + 1, y + 1);
		AddCaptureMoveForXY(this, localMoveList, x + 1, y - 1);

		return localMoveList;
	}
	
	protected ArrayList GetMoveListForRook() {
		return GetMoveListForRook(false);
	}
	
	// returns if piece slide should be terminated
	protected bool PotentialMoveStopsSlide(int boardX, int boardY, bool startingOnHighSpace, 
	                                      ref bool droppedToLowSpaceDuringSlide, ArrayList moveList) {
		// Checks if Capture or Move is on Board and Adds to List is True
		if (AddCaptureMoveForXY(this, moveList, boardX, boardY)) {
			// Capture! Stop Slide
			return true;
		}
		// Else if no Capture, then Try to Add Move
		if (!AddMoveForXY(this, moveList, boardX, boardY)) {
			// Empty Square Not Added! Stop Slide
			return true;
		}
		// Empty Square Added
		if (scenario.IsBoardSpaceHigh(boardX, boardY)) {
			if (!startingOnHighSpace || droppedToLowSpaceDuringSlide) {
				// Only Going Through High Space if Starting on High Space & Not Dropped
				return true;
			}
		} else if (startingOnHighSpace) {
			droppedToLowSpaceDuringSlide = true;
		}
		return false;
	}
	
	/// <summary>
	/// Withered rooks step only one square orthogonally; otherwise four rays use the same slide
	/// rules as the bishop.
	/// </summary>
	protected ArrayList GetMoveListForRook(bool ignoreWithered) {
		ArrayList localMoveList = new ArrayList();
		bool startingOnHighSpace = scenario.IsBoardSpaceHigh(x,y);
		// Withered Affect Logic
		if (isWithered) {
			AddMoveForXY(this, localMoveList, x - 1, y);
			AddCaptureMoveForXY(this, localMoveList, x - 1, y);
			
			AddMoveForXY(this, localMoveList, x, y + 1);
			AddMoveForXY(this, localMoveList, x, y - 1);
			AddCaptureMoveForXY(this, localMoveList, x, y + 1);
			AddCaptureMoveForXY(this, localMoveList, x, y - 1);
			
			AddMoveForXY(this, localMoveList, x + 1, y);
			AddCaptureMoveForXY(this, localMoveList, x + 1, y);
		// Normal Rook Moves
		} else {
			// Left
			if (x != 0) {
				bool droppedToLowSpaceDuringSlide = false;
				for (int i = x - 1; i >= 0; i--) {
					if (PotentialMoveStopsSlide(i, y, startingOnHighSpace, ref droppedToLowSpaceDuringSlide, localMoveList)) {
						break;
					}
				}
			}
			
			// Right
			if (x != scenario.GetSizeX() - 1) {
				bool droppedToLowSpaceDuringSlide = false;
				for (int i = x + 1; i < scenario.GetSizeX(); i++) {
					if (PotentialMoveStopsSlide(i, y, startingOnHighSpace, ref droppedToLowSpaceDuringSlide, localMoveList)) {
						break;
					}
				}
			}		
			
			// Down
			if (y != scenario.GetSizeY() - 1) {
				bool droppedToLowSpaceDuringSlide = false;
				for (int i = y + 1; i < scenario.GetSizeY(); i++) {
					if (PotentialMoveStopsSlide(x, i, startingOnHighSpace, ref droppedToLowSpaceDuringSlide, localMoveList)) {
						break;
					}
				}
			}
			
			// Up
			if (y != 0) {
				bool droppedToLowSpaceDuringSlide = false;
				for (int i = y - 1; i >= 0; i--) {
					if (PotentialMoveStopsSlide(x, i, startingOnHighSpace, ref droppedToLowSpaceDuringSlide, localMoveList)) {	
						break;
					}
				}
			}
		}
		
		return localMoveList;
	}
	
	public void SetMustMoveThisPiece(bool newValue) {
		mustMoveThisPiece = newValue;
	}
	
	public bool MustMoveThisPiece() {
		return mustMoveThisPiece;
	}
	
	/// <summary>
	/// Mirrors OnTap's choices: Deselect when selected, Knife for an enemy link, Sacrifice for an
	/// allied link, Point otherwise, and Arrow when the piece can't be selected.
	/// </summary>
	public CursorType GetCursorType() {
		if (scenario.CanSelectPiece(this)) {
			if (isSelected) {
				return CursorType.Deselect;
			} else if (targetChessPiece) {
				if (targetChessPiece.playerID != playerID) {
					return CursorType.Knife;
				} else {
					return CursorType.Sacrifice;
				}
			} else {
				return CursorType.Point;
			}
		} else {
			return CursorType.Arrow;
		}
	}

	// -- MOUSE ENTER / EXIT --
	public void OnMouseEnter() {
		if (scenario.CanSelectPiece(this)) {
			if (!isDying) {
				if (!isSelected) {
					if (targetChessPiece) {
						if (targetChessPiece.playerID != playerID) {
							UseOutlineMaterial(redOutlineColor, 0.002f);
						} else {
							UseOutlineMaterial(greenOutlineColor, 0.002f);
						}
					} else if (playerID == 1) {
						UseOutlineMaterial(Color.white, 0.001f);
					}
				}
			}
		}
	}
	
	public void OnMouseExit() {
		if (scenario.CanSelectPiece(this)) {
			if (!isDying) {
				if (!isSelected) {
					UseStandardMaterial();
				}
			}
		}
	}
		
	/*** BOARD VALUE ***/
	public int GetValue() {
		// Piece types not listed here keep a value of 0.
		int value = 0;
		switch(pieceType) {			
			case PieceType.Pawn:
				value = 10;
				break;
			case PieceType.Knight:
				value = 30;
				break;
			case PieceType.Bishop:
				value = 30;
				break;
			case PieceType.Rook:
				value = 50;
				break;
			case PieceType.Queen:
				value = 90;
				break;
			case PieceType.Boss:
				value = 5000;
				break;
			case PieceType.King:
				value = 10000;
				break;
		}
		
		return value;
	}
	
	/*** DEBUFFS ***/
	public void SetWithered(bool newValue) {
		isWithered = newValue;
	}
	
	public bool IsWithered() {
		return isWithered;
	}
	
	/// <summary>
	/// The mesh's local z is treated as height: the crown goes at the mesh centre z plus the z
	/// extent times the z scale. Example: centre 0.5, extent 0.5 and scale 2 put it 1.5 above the
	/// pivot.
	/// </summary>
	public Vector3 GetCrownPosition() {
		Bounds bounds = GetComponent<MeshFilter>().mesh.bounds;
		Vector3 position = transform.position + Vector3.up * bounds.center.z;
		position += Vector3.up * bounds.extents.z * transform.localScale.z;
		return position;
	}
	
	/// <summary>
	/// Positioned first, then parented, so it follows the piece afterwards.
	/// </summary>
	public void SetCrownObject(GameObject newCrown) {
		_crown = newCrown;
		_crown.transform.position = GetCrownPosition();
		_crown.transform.parent = transform;
	}
	
	public void ClearParticles() {
		if (_crown) {
			Destroy(_crown);
		}
	}
	
	/// <summary>
	/// Only direct children are recoloured, skipping those tagged MissionUI or Particles. The crown
	/// base mirrors only the standard and outline materials.
	/// </summary>
	public void SetMaterial(Material mat) {
		if(renderer) {
			renderer.material = mat;
		}
		foreach (Transform child in transform) {
			if (child.gameObject.renderer && !child.gameObject.tag.Equals("MissionUI") && !child.gameObject.tag.Equals("Particles")) {
				child.gameObject.renderer.material = mat;
			} 
		}
		if (crownBase) {
			if (mat.Equals(standardMaterial)) {
				crownBase.UseStandardMaterial();
			}
			if (mat.Equals(outlineMaterial)) {
				crownBase.UseOutlineMaterial();
			}
		}
	}
	
	public bool IsLinkedWithChessPiece(ChessPiece chessPiece) {
		if (targetChessPiece == null) {
			return false;
		}
		if (targetChessPiece.Equals(chessPiece)) {
			return true;
		}
		return false;
	}
	
	public void MustMoveToXY(int x, int y) {
		mustMoveToX = x;
		mustMoveToY = y;	
	}
	
	public bool IsOnHighSpace() {
		return (scenario.GetBoardSpaces()[GetX(), GetY()].IsHighSpace());
	}
	
	/// <summary>
	/// While an actor exists, its base stands in for the piece; the squash and stomp math read
	/// this.
	/// </summary>
	public Vector3 GetBasePosition() {
		if (gameActor) {
			return gameActor.GetBasePosition();
		} else {
			return transform.position;
		}
	}
	
	public bool ShakesCameraOnCapture() {
		return shakesCameraOnCapture;
	}
	
	public void SetShakesCameraOnCapture(bool newValue) {
		shakesCameraOnCapture = newValue;
	}
	
	public void SetMeshVisible(bool newValue) {
		// GetComponentsInChildren covers this object and every descendant, including a parented
		// crown.
		Transform[] allChildren = gameObject.GetComponentsInChildren<Transform>(); 
		foreach(Transform child in allChildren) {
			if(child.gameObject.renderer) {
				child.gameObject.renderer.enabled = newValue;
			}
		}
	}
	
	// --- Check Logic ---
	// Removes any move that does not stop the king from being threatened
	public void AdjustMoveListToProtectKing(ArrayList piecesThatCanCaptureKing, ChessPiece myKing) {
		
		// For each threat, a move is kept if it captures the threat or, for a non-king piece,
		// lands on the threat's capture path. A move can appear more than once in the result. An
		// empty threat list leaves moveList empty.
		ArrayList protectedMoveList = new ArrayList();
		
		// For each piece that is threatening my King
		foreach (ChessPiece pieceThreateningKing in piecesThatCanCaptureKing) {
			// For each move I can currently make
			foreach (PotentialMove move in moveList) {
				// Move that will prevent my King from being captured
				if (move.CanCapturePiece(pieceThreateningKing)) {
					protectedMoveList.Add(move);
				}

				// If I am not moving my King, only allow moves that block my King from being threatened
				if (!this.Equals(myKing)) {
					foreach (PotentialMove blockingMove in pieceThreateningKing.GetCapturePathToXY(myKing.GetX(), myKing.GetY())) {
						if (move.x == blockingMove.x && move.y == blockingMove.y) {
							protectedMoveList.Add(move);
						}
					}
				}

			}
		}
		moveList = protectedMoveList;
	}
	
	public void AvoidPuttingOwnKingInCheck(ChessPiece myKing, ArrayList piecesThatThreatenKing) {
		// For each move in moveList, if another piece that threatens my King can capture my King after they execute that move: remove the move from the list
		for(int i = moveList.Count-1; i >= 0; i--) {
			PotentialMove move = (PotentialMove)moveList[i];
			
			foreach(ChessPiece pieceThreateningKing in piecesThatThreatenKing) {
				string msg = gameObject.name + ": Can [" +pieceThreateningKing.gameObject.name + "] put my King in check if I move to " + move.x + "," + move.y + "? ";
				if (pieceThreateningKing.CanCapturePieceIfOtherPieceMovesToXY(myKing, this, move.x, move.y)) {
					moveList.RemoveAt(i);
					msg += "Yes";
					break;
				}
				msg += "No";
			}
		}
	}
	
	// Used to get path of other pieces that this piece may be able to capture
	public ArrayList GetOrthogonalPathToXY(int boardX, int boardY) {
		ArrayList pathList = new ArrayList();
		if(CanCaptureXY(boardX, boardY)) {
			if (x == boardX) {
				int delta = -1;
				if (boardY > y) {
					delta = 1;
				}
				if (delta < 0) {
					for(int i = y + delta; i >= boardY; i += delta) {
						pathList.Add(new PotentialMove(this, x, i));
					}
				} else {
					for(int i = y + delta; i <= boardY; i += delta) {
						pathList.Add(new PotentialMove(this, x, i));
					}
				}
			} else {
				int delta = -1;
				if (boardX > x) {
					delta = 1;
				}
				if (delta < 0) {
					for(int i = x + delta; i >= boardX; i += delta) {
						pathList.Add(new PotentialMove(this, i, y));
					}
				} else {
					for(int i = x + delta; i <= boardX; i += delta) {
						pathList.Add(new PotentialMove(this, i, y));
					}
				}
			}
		}
		return pathList;
	}
	
	
	/// <summary>
	/// Steps diagonally toward the target until it reaches it or leaves the board, so an unaligned
	/// target yields the ray to the edge. Example: (1,1) to (4,4) gives (2,2), (3,3), (4,4).
	/// </summary>
	public ArrayList GetDiagonalPathToXY(int boardX, int boardY) {
		ArrayList pathList = new ArrayList();
		if (CanCaptureXY(boardX, boardY)) {
			int deltaX = -1;
			if (boardX > x) {
				deltaX = 1;
			}
			int deltaY = -1;
			if (boardY > y) {
				deltaY = 1;
			}
			int mult = 1;
			int currX = x + deltaX * mult;
			int currY = y + deltaY * mult;
			while (currX < scenario.GetSizeX() && currY < scenario.GetSizeY() && currX >= 0 && currY >= 0) {
				pathList.Add (new PotentialMove (this, currX, currY));
				if (currX == boardX && currY == boardY) {
					break;
				}
				mult++;
				currX = x + deltaX * mult;
				currY = y + deltaY * mult;
			} 
		}
		return pathList;
	}
	
	/// <summary>
	/// Only Sick spawns a visual, parented to the piece. Withered movement is driven separately by
	/// SetWithered.
	/// </summary>
	public void SetPieceEffect(PieceEffect newEffect) {
		switch (newEffect) {
		case PieceEffect.Withered	: 
			break;
		case PieceEffect.Sick:
			_pieceEffectObject = ((GameObject)Instantiate(basePiece.SickEffect, transform.position, Quaternion.identity));
			_pieceEffectObject.transform.parent = transform;
			break;
		}
		
		this.pieceEffect = newEffect;
	}
	
	public PieceEffect GetPieceEffect() {
		return pieceEffect;
	}
	
	public bool HasOrthogonalPathToXY(int boardX, int boardY) {
		// Also true for the piece's own square.
		if (x == boardX || y == boardY) {
			return true;
		}
		return false;
	}
	
	public bool HasDiagonalPathToXY(int boardX, int boardY) {
		int dx = Mathf.Abs(boardX - x);
		int dy = Mathf.Abs(boardY - y);
		// Equal absolute deltas, so the same square (0 and 0) also counts.
		if (dx == dy) {
			return true;
		}
		return false;
	}
	
	public static bool DoesXYHaveDiagonalPathToXY(int startX, int startY, int endX, int endY) {
		int dx = Mathf.Abs(startX - endX);
		int dy = Mathf.Abs(startY - endY);
		if (dx == dy) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Strictly between on a shared column or row. Example: (2,4) lies between (2,1) and (2,6), but
	/// the endpoints do not.
	/// </summary>
	public static bool IsXYBetweenPiece1AndPiece2Orthogonal(int boardX, int boardY, ChessPiece piece1, ChessPiece piece2) {
		int p1_X = piece1.GetX();
		int p1_Y = piece1.GetY();
		int p2_X = piece2.GetX();
		int p2_Y = piece2.GetY();
		if (p1_X == boardX && p2_X == boardX) {
			if (p1_Y > boardY && boardY > p2_Y) {
				return true;
			} else if (p1_Y < boardY && boardY < p2_Y) {
				return true;
			}
		}
		if (p1_Y == boardY && p2_Y == boardY) {
			if (p1_X > boardX && boardX > p2_X) {
				return true;
			} else if (p1_X < boardX && boardX < p2_X) {
				return true;
			}
		}
		return false;
	}
	
	public static bool IsXYBetweenPiece1AndPiece2Diagonal(int boardX, int boardY, ChessPiece piece1, ChessPiece piece2) {
		int p1_X = piece1.GetX();
		int p1_Y = piece1.GetY();
		int p2_X = piece2.GetX();
		int p2_Y = piece2.GetY();
		if (piece1.HasDiagonalPathToXY(boardX, boardY) && piece2.HasDiagonalPathToXY(boardX, boardY)) {
			if ((p1_X > boardX && boardX > p2_X) || (p1_X < boardX && boardX < p2_X)) {
				if ((p1_Y > boardY && boardY > p2_Y) || (p1_Y < boardY && boardY < p2_Y)) {
					return true;
				}
			}
		}
		return false;
	}
	
	public ArrayList GetEnemyChessPiecesBetweenMeAndXY(int boardX, int boardY) {
		ArrayList pieces = new ArrayList();
		foreach (ChessPiece piece in GetChessPiecesBetweenXYAndXY(x, y, boardX, boardY)) {
			if (piece.playerID != playerID) {
				pieces.Add(piece);
			}
		}
		return pieces;
	}
	
	public ArrayList GetChessPiecesBetweenMeAndXY(int boardX, int boardY) {
		return GetChessPiecesBetweenXYAndXY(x, y, boardX, boardY);
	}
	
	/// <summary>
	/// Endpoints are excluded. Columns are checked first, then rows, then diagonals. Unaligned
	/// squares, or identical start and end, yield an empty list.
	/// </summary>
	public ArrayList GetChessPiecesBetweenXYAndXY(int startX, int startY, int endX, int endY) {
		ArrayList pieces = new ArrayList();
		int minY, maxY;
		if (startX == endX) {
			if (startY > endY) {
				minY = endY;
				maxY = startY;
			} else {
				minY = startY;
				maxY = endY;
			}
			for (int i = minY + 1; i < maxY; i++) {
				if (scenario.GetPieceAtXY(startX, i) != null) {
					pieces.Add(scenario.GetPieceAtXY(startX, i));
				}
			}
			return pieces;
		}
		if (startY == endY) {
			int minX, maxX;
			if (startX > endX) {
				minX = endX;
				maxX = startX;
			} else {
				minX = startX;
				maxX = endX;
			}
			for (int i = minX + 1; i < maxX; i++) {
				if (scenario.GetPieceAtXY(i, startY) != null) {
					pieces.Add(scenario.GetPieceAtXY(i, startY));
				}
			}
			return pieces;
		}
		if (DoesXYHaveDiagonalPathToXY(startX, startY, endX, endY)) {
			int deltaX = 1;
			if (endX < startX) {
				deltaX = -1;
			}
			int deltaY = 1;
			if (endY < startY) {
				deltaY = -1;
			}
			int mult = 1;
			int currX = startX + deltaX * mult;
			int currY = startY + deltaY * mult;
			while (currX < scenario.GetSizeX() && currY < scenario.GetSizeY() && currX >= 0 && currY >= 0) {
				if (currX == endX && currY == endY) {
					break;
				}
				if (scenario.GetPieceAtXY(currX, currY) != null) {
					pieces.Add(scenario.GetPieceAtXY(currX, currY));
				}
				mult++;
				currX = startX + deltaX * mult;
				currY = startY + deltaY * mult;
			}
		}
		return pieces;
	}
	
	/// <summary>
	/// Scans this piece's column. An adjacent target is always capturable. Otherwise the scan walks
	/// from the target toward this piece and fails at the first occupied square before reaching it.
	/// Example: y 5 and target 2 check y 3 and 4, then succeed at 5. Each visited coordinate is
	/// logged.
	/// </summary>
	protected bool CanCaptureOnXAxis(int targetY) {
		// Next to me
		if (targetY == y - 1 || targetY == y + 1) {
			return true;
		}
		// Between me and edge of X axis
		if(targetY < y) {
			for(int i = targetY + 1; i < scenario.GetSizeY(); i++) {
				Debug.Log(x + "," + i);
				if (i == y) {
					return true;
				}
				if (i >= scenario.GetSizeY()) {
					return false;
				}
				if(scenario.GetPieceAtXY(x, i)) {
					return false;
				}
				
			}
		} else {
			for(int i = targetY - 1; i >= 0; i--) {
				Debug.Log(x + "," + i);
				if (i == y) {
					return true;
				}
				if (i < 0) {
					return false;
				}
				if(scenario.GetPieceAtXY(x, i)) {
					return false;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Same scan as above along this piece's row: walk from the target toward this x and fail on
	/// the first occupied square.
	/// </summary>
	protected bool CanCaptureOnYAxis(int targetX) {
		// Next to me
		if (targetX == x - 1 || targetX == x + 1) {
			return true;
		}
		// Between me and edge of Y axis
		if(targetX < x) {
			for(int i = targetX + 1; i < scenario.GetSizeX(); i++) {
				if (i == x) {
					return true;
				}
				if (i >= scenario.GetSizeX()) {
					return false;
				}
				if(scenario.GetPieceAtXY(i, y)) {
					return false;
				}
				
			}
		} else {
			for(int i = targetX - 1; i >= 0; i--) {
				if (i == x) {
					return true;
				}
				if (i < 0) {
					return false;
				}
				if(scenario.GetPieceAtXY(i, y)) {
					return false;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Needs an exact diagonal and no piece strictly between this square and the target.
	/// </summary>
	protected bool CanCaptureDiagonally(int boardX, int boardY) {
		if (!DoesXYHaveDiagonalPathToXY(x, y, boardX, boardY)) {
			return false;
		}
		ArrayList blockingPieces = GetChessPiecesBetweenXYAndXY(x, y, boardX, boardY);
		if (blockingPieces.Count > 0) {
			return false;
		}
		return true;
	}
}
