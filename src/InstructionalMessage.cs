/*
 * Shows one tutorial message in an ordered chain and removes it once a chosen condition is met.
 * Setter calls such as WaitForEvent, WaitForOK or ForcePieceAtXYToMoveToXY only store flags and
 * coordinates, so they must come before the message is pushed. Activate reads those flags once: it
 * either blocks piece selection or forces selection of the awaited piece, plays any scripted
 * opponent capture or move, and spawns arrows. HearEvent, Update (forced move done, timer expired)
 * and the OK button all end in PopMessage. PopMessage clears arrows and broadcasts PushMessage
 * with orderID + 1 to every Instructions-tagged object, which wakes the next message.
 */
using UnityEngine;
using System;

public class InstructionalMessage : MonoBehaviour {
	public GameObject ButtonOK;
	public GameObject MoveHereArrow;
	
	private AnimatedMenuItem animatedMenuItem;
	private PieceEvent waitForPieceEvent;
	private PieceType waitForPieceType;
	private bool waitForOK;
	private bool waitForTransform;
	private bool waitForOpponentCapture;
	private bool waitForOpponentMove;
	private bool waitingToPush;
	private bool waitForPieceMove;
	private bool useDieTimer;
	private bool useArrow;

	private float dieTimer;
	
	/// <summary>
	/// -1 means no square; only the five-argument WaitForEvent sets these, and Activate forces
	/// selection at a square only when both are non-negative.
	/// </summary>
	private int boardX = -1;
	private int boardY = -1;
	private int arrowX;
	private int arrowY;
	private int orderID;
	private int ownedByPlayerID;
	/// <summary>
	/// Stage of the deferred push: 0 until the other player becomes active, then 1 until the
	/// awaited player is active again.
	/// </summary>
	private int waitForPlayerStage;
	/// <summary>
	/// -1 means PushMessage activates at once; any other value defers activation to Update's turn
	/// check.
	/// </summary>
	private int waitingForPlayerID = -1;
	private int waitForMoveToX;
	private int waitForMoveToY;

	/// <summary>
	/// False until Activate runs and again after PopMessage, so events, timers and the OK button
	/// are ignored while the message is not shown.
	/// </summary>
	private bool isActive = false;
	private ChessPiece waitForChessPiece;
	private MagicSpell waitForMagicSpell;
	private GameObject buttonOK;
	private GameObject _moveHereArrow;	
	private Scenario scenario;
	
	private int pieceX;
	private int pieceY;
	private int targetX;
	private int targetY;
	
	private void Awake() {
		scenario = GameObject.Find("Scenario").GetComponent<Scenario>();
		animatedMenuItem = GetComponent<AnimatedMenuItem>();
	}
	
	public void WaitForOpponentCapture(int x, int y, int targetX, int targetY) {
		pieceX = x;
		pieceY = y;
		this.targetX = targetX;
		this.targetY = targetY;
		waitForOpponentCapture = true;
	}
	
	public void WaitForOpponentMove(int x, int y, int targetX, int targetY) {
		pieceX = x;
		pieceY = y;
		this.targetX = targetX;
		this.targetY = targetY;
		waitForOpponentMove = true;
	}				
	
	public void PushMessage(int orderID) {
		// Pushes with another order ID are ignored, so the orderID + 1 broadcast from PopMessage
		// wakes only the next message in the sequence.
		if (this.orderID.Equals(orderID)) {
			if (waitingForPlayerID != -1) {
				waitingToPush = true;
			} else {
				Activate();
			}
		}
	}
	
	private void Activate() {		
		AudioUI.Instance.Play(AudioEffectName.Sweep);
		GetComponent<AnimatedMenuItem>().EnterStage();
		
		// Any explicit wait (OK, transform, spell, or scripted opponent action) blocks piece
		// selection; otherwise, unless a forced move is set, the player is forced to select the
		// awaited piece type.
		if (waitForTransform || waitForOK || !waitForMagicSpell.Equals(MagicSpell.None) || waitForOpponentCapture || waitForOpponentMove) {
			scenario.GetComponent<Scenario>().SetBlockChessPieceSelection(true);
		} else if (!waitForPieceMove) {
			if (boardX >= 0 && boardY >= 0) {
				scenario.ForceSelection(waitForPieceType, ownedByPlayerID, boardX, boardY);
			} else {
				scenario.ForceSelection(waitForPieceType, ownedByPlayerID);
				
				// A single -1 coordinate asks for a whole row or column; the call above ignores
				// coordinates, so only a warning is logged.
				if ((boardX == -1 && boardY >= 0) || (boardY == -1 && boardX >= 0)) {
					Debug.Log ("InstructionalMessage does not support selection by rows or columns");
				}
			}
		}
		
		// The scripted capture makes the piece at pieceX,pieceY active and has it capture the
		// piece at targetX,targetY, then waits for OK so the player can read the result.
		if (waitForOpponentCapture) {
			ChessPiece attacker = scenario.GetPieceAtXY(pieceX, pieceY);
			ChessPiece target = scenario.GetPieceAtXY(targetX, targetY);
			scenario.SetActiveChessPiece(attacker);
			attacker.CaptureChessPiece(target);
			WaitForOK();
		}
		
		if (waitForOpponentMove) {
			ChessPiece attacker = scenario.GetPieceAtXY(pieceX, pieceY);
			scenario.SetActiveChessPiece(attacker);
			attacker.MoveToXY(targetX, targetY);
			WaitForOK();
		}
		
		if (useArrow) {
			scenario.IndicatorArrowOnXY(arrowX, arrowY);
		}
		
		if (waitForPieceMove) {
			waitForChessPiece = scenario.GetPieceAtXY(pieceX, pieceY);
			waitForChessPiece.MustMoveToXY(waitForMoveToX, waitForMoveToY);
			// The arrow sits on the target square: origin plus one unit per column on x and per
			// row on z, dropped 0.49; target 3,2 gives origin + (3, -0.49, 2).
			Vector3 start = scenario.GetOrigin();
			start += Vector3.right * waitForMoveToX;
			start += Vector3.forward * waitForMoveToY;
			start += Vector3.up * -0.49f;
			_moveHereArrow = (GameObject) Instantiate(MoveHereArrow, start, MoveHereArrow.transform.rotation);
		}
		isActive = true;
	}
	
	public void SetMessage(string messageText, int orderID) {
		// The same text goes to a white label and a dark shadow label behind it.
		transform.Find("InstructionalMessage Text").GetComponent<TextMesh>().text = "<color=white>" + messageText + "</color>";
		transform.Find("InstructionalMessage Shadow").GetComponent<TextMesh>().text = "<color=#3c1111>" + messageText + "</color>";
		this.orderID = orderID;
	}
	
	public void WaitForOK() {
		waitForOK = true;
	}
	
	public void WaitForPlayerToActivate(int playerID) {
		waitingForPlayerID = playerID;
	}
	
	public void WaitForMagicSpell(MagicSpell magicSpell) {
		waitForMagicSpell = magicSpell;
	}
	
	public void WaitForTransformEvent(PieceType pieceType) {
		waitForTransform = true;
		waitForPieceType = pieceType;
	}
	
	public void ForcePieceAtXYToMoveToXY(int pieceX, int pieceY, int moveToX, int moveToY) {
		waitForPieceMove = true;
		this.pieceX = pieceX;
		this.pieceY = pieceY;
		waitForMoveToX = moveToX;
		waitForMoveToY = moveToY;
	}
	
	public void WaitForEvent(PieceType waitForPieceType, PieceEvent waitForPieceEvent, int ownedByPlayerID) {
		this.waitForPieceType = waitForPieceType;
		this.waitForPieceEvent = waitForPieceEvent;
		this.ownedByPlayerID = ownedByPlayerID;
	}
	
	public void WaitForEvent(PieceType waitForPieceType, PieceEvent waitForPieceEvent, int ownedByPlayerID, int boardX, int boardY) {
		this.waitForPieceType = waitForPieceType;
		this.waitForPieceEvent = waitForPieceEvent;
		this.ownedByPlayerID = ownedByPlayerID;
		this.boardX = boardX;
		this.boardY = boardY;
	}
	
	public void PointArrowAtXY(int x, int y) {
		useArrow = true;
		arrowX = x;
		arrowY = y;
	}
		
	public void SetDieTimer(float dieTimer) {
		this.dieTimer = dieTimer;
		useDieTimer = true;
	}

	public void HearEvent(PieceEventData eventData) {
		// While an OK button is awaited, no piece event can close the message; only the button,
		// the timer or a completed forced move can.
		if (isActive && !waitForOK) {
			if (waitForTransform) {
				Debug.Log ("Heard that " + eventData.pieceType.ToString() + " owned by " + eventData.ownedByPlayerID + " was " + eventData.pieceEvent.ToString());
				// A transform wait matches on piece type alone; the owner is not checked.
				if (eventData.pieceType.Equals(waitForPieceType) && eventData.pieceEvent.Equals(PieceEvent.Transformed)) {
					PopMessage();
				}
			} else { 
				if (waitForMagicSpell.Equals(MagicSpell.None)) {
					// PieceType.None works as a wildcard for any piece, but the event kind and the
					// owner must still match.
					if (waitForPieceType.Equals(eventData.pieceType) || waitForPieceType.Equals(PieceType.None)) {
						if (waitForPieceEvent.Equals(eventData.pieceEvent) && ownedByPlayerID.Equals(eventData.ownedByPlayerID)) {
							PopMessage();
						}
					}
				} else {
					// A spell wait matches on the spell alone, whatever piece or owner the event
					// carries.
					if (waitForMagicSpell.Equals(eventData.magicSpell)) {
						PopMessage();
					}
				}
			}
		}
	}
	
	private void Update() {
	
		if (waitingToPush && waitingForPlayerID != -1) {
			int activePlayerID = scenario.GetActivePlayerID();
			// Two players are assumed: the other player is 2 unless player 2 is awaited, then 1.
			int inactivePlayerID = 2;
			if (waitingForPlayerID == 2) {
				inactivePlayerID = 1;	
			}
			// Waiting for player 1 while player 1 is active, stage 0 holds until player 2 is
			// active, and stage 1 holds until player 1 is active again, so the message appears at
			// the start of player 1's next turn.
			switch (waitForPlayerStage) {
				case 0:
					if (activePlayerID == inactivePlayerID) {
						waitForPlayerStage = 1;
					}
					break;
				case 1:
					if (activePlayerID == waitingForPlayerID) {
						waitingForPlayerID = -1;
						waitingToPush = false;
						Activate();
					}
					break;
			}
		}
	
		if (isActive) {
		
			if (waitForPieceMove) {
				// This check pops the message only when the target square holds the same piece
				// that was told to move there; the null check avoids calling Equals on an empty
				// square.
				if (scenario.GetPieceAtXY(waitForMoveToX, waitForMoveToY) != null && scenario.GetPieceAtXY(waitForMoveToX, waitForMoveToY).Equals(waitForChessPiece)) {
					PopMessage();
				}
			}
			
			if (useDieTimer) {
				dieTimer -= Time.deltaTime;
				if (dieTimer <= 0) {
					PopMessage();
				}
			}
			
			// The OK button is created only after the slide-in animation stops and only if none
			// exists yet. Its Instructions tag lets PopMessage's broadcast reach it, and its
			// parent is set to this message.
			if (waitForOK && (!animatedMenuItem.IsMoving()) && (buttonOK == null)) {
				buttonOK = (GameObject) Instantiate(ButtonOK, new Vector3(740, 70, -3), ButtonOK.transform.rotation);
				buttonOK.GetComponent<ButtonOK>().SetParentObject(this.gameObject);
				buttonOK.GetComponent<AnimatedMenuItem>().EnterStage();
				buttonOK.tag = "Instructions";
			}
		}
	}
	
	public void PopMessage() {
		isActive = false;
		AudioUI.Instance.Play(AudioEffectName.Select);
		// Halves the animation time before sliding out.
		GetComponent<AnimatedMenuItem>().moveTime *= 0.5f;
		GetComponent<AnimatedMenuItem>().ExitStage();
		scenario.GetComponent<Scenario>().PopInstructionalMessage();
		scenario.GetComponent<Scenario>().SetBlockChessPieceSelection(false);
		scenario.GetComponent<Scenario>().ClearForcedSelection();
		// Destroys every IndicatorArrow-tagged object in the scene, not only the one this message
		// asked for.
		foreach(GameObject indicatorArrow in GameObject.FindGameObjectsWithTag("IndicatorArrow")) {
			Destroy(indicatorArrow);
		}
		foreach(GameObject instruction in GameObject.FindGameObjectsWithTag("Instructions")) {
			// BroadcastMessage also reaches children, and DontRequireReceiver keeps objects
			// without PushMessage from raising errors.
			instruction.BroadcastMessage("PushMessage", orderID + 1, SendMessageOptions.DontRequireReceiver);
		}
		if (_moveHereArrow) {
			Destroy(_moveHereArrow);
		}
	}
	
	public void ButtonOKTapped() {
		PopMessage();
	}
}
