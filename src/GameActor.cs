/*
 * Animates and moves one chess piece across the board. MoveFromBoardSpaceXYToXY walks a path one
 * space at a time: Update waits on the start and stop clips, and FixedUpdate interpolates each
 * step and calls MoveToNextSpace, which picks the clip, duration and sounds from the height
 * change. ExecuteSlideToChessPiece instead uses MoveToPosition_VersionOne and Update_VersionOne,
 * which move at a fixed velocity through numbered stages, including a lift-and-drop stomp onto a
 * lower target. Clip names are built from Prefix in Awake, sounds go through AudioUI.Instance, and
 * the owner ID chooses the light or dark material.
 */
using UnityEngine;
using System.Collections;

public class GameActor : MonoBehaviour 
{
	/// <summary>
	/// Starting waits for the start clip, Moving lets FixedUpdate interpolate one board space,
	/// Stopping waits for the stop clip, and ExecuteSliding hands every frame to Update_VersionOne.
	/// </summary>
	enum MoveState
	{
		None,
		Starting,
		Moving,
		Stopping,
		ExecuteSliding,
	}
	/// <summary>
	/// The height change from the current space to the next path entry, as reported by
	/// Scenario.IsBoardSpaceHigh.
	/// </summary>
	enum NextSpaceType
	{
		Flat,
		Higher,
		Lower,
	}
	
	/// <summary>
	/// Prepended to every per-piece clip name built in Awake, for example "King" gives
	/// "King_Move_Start"; it is also compared with "King" for crown handling.
	/// </summary>
	public string Prefix;
	/// <summary>
	/// In path moves this applies only when the first step is flat; in slide moves it skips the
	/// wait for the start clip and switches velocity to a fixed speed.
	/// </summary>
	public bool MoveDuringStart;
	/// <summary>
	/// Lets the stop clip overlap the final travel instead of playing after arrival.
	/// </summary>
	public bool MoveDuringStop;
	public bool HasStompAnimation;
	public bool HopToTargetSpace;
	public bool UseGenericJumpUpAnimation;
	public bool UseGenericJumpDownAnimation;
	public bool UseGenericTakeUpAnimation;
	public bool UseGenericTakeDownAnimation;
	public bool UseGenericStompedAnimation;
	/// <summary>
	/// 0 means no owner, and Awake then leaves the material alone; 1 and 2 get opposite materials
	/// based on the profile's chess set choice.
	/// </summary>
	public int OwnedByPlayerID;
	
	public Material DarkMaterial;
	public Material LightMaterial;
	public Mesh CollisionMesh;
	
	/// <summary>
	/// PotentialMove entries, one per board space to enter; pathStep indexes the next one, and the
	/// move stops after the last entry.
	/// </summary>
	private ArrayList pathToTarget;
	private AudioEffectName startMovingAudio;
	private AudioEffectName stopMovingAudio;
	private bool isCapturing;
	private bool isMoving;
	private bool isStopping;
	private bool isStomping;
	private bool isPlayingFlatGroundAnimationClip;
	private bool isMovingDuringStart;
	private ChessPiece parentChessPiece;
	private ChessPiece targetChessPiece;
	/// <summary>
	/// The height-to-depth ratio of the piece's renderer bounds, read by other classes through
	/// GetHeightOverWidth.
	/// </summary>
	private float heightOverWidth;
	private float stopClipTime;
	/// <summary>
	/// Duration of the current step. Flat steps reset it to baseSecondsToMoveOneSpace; height
	/// changes set it to the matching clip's length, so the slide and the clip end together.
	/// </summary>
	private float secondsToMoveOneSpace = 0.3f;
	private float startDistance;
	private float moveTime;
	private float pctToDestination;
	/// <summary>
	/// Slide-mode stage: 0 waits for the start clip, 1 travels, 2 waits for the stop clip, 3 lifts
	/// before a stomp, and -1 means done.
	/// </summary>
	private int animationStage;
	private int currentX;
	private int currentY;
	private int pathStep;
	private MoveState moveState;
	private PotentialMove thisMove;
	private Quaternion startRotation;
	private string moveStartAnimation;	
	private string movingAnimation;
	private string moveStopAnimation;
	private string moveHigherAnimation;
	private string moveLowerAnimation;
	private string captureStartAnimation;	
	private string capturingAnimation;
	private string captureStopAnimation;
	private string captureHigherAnimation;
	private string captureLowerAnimation;
	private string stompDropAnimation;
	private string stompLiftAnimation;
	private string stompedAnimation;
	/// <summary>
	/// Holds the start, travel and stop clip names, at indexes 0 to 2, for the current path move;
	/// captures use the capture clips instead.
	/// </summary>
	private string[] animList;
	private Scenario scenario;
	private Transform _baseTransform;
	private Vector3 direction;
	private Vector3 stompLiftTargetPosition;
	private Vector3 targetPosition;
	/// <summary>
	/// Slide-mode movement in world units per second, set in MoveToPosition_VersionOne and reset at
	/// the stomp drop.
	/// </summary>
	private Vector3 velocity;
	private Vector3 startMovePosition;
	/// <summary>
	/// Horizontal offset of the current step; the interpolated position is startMovePosition + pct
	/// * deltaMovePosition.
	/// </summary>
	private Vector3 deltaMovePosition;
	private Vector3 nextMovePosition;
	
	/// <summary>
	/// The duration given to every flat step of a path move.
	/// </summary>
	public float baseSecondsToMoveOneSpace = 0.3f;
	
	public float GetHeightOverWidth() { return heightOverWidth; }
	
	void Awake()
	{
		// Each renderer overwrites the ratio, so the last renderer returned by
		// GetComponentsInChildren decides heightOverWidth.
		foreach (Renderer heightRenderer in GetComponentsInChildren<Renderer>())
		{
			heightOverWidth = heightRenderer.bounds.extents.y / heightRenderer.bounds.extents.z;
		}
		
		moveStartAnimation = Prefix + "_Move_Start";	
		movingAnimation = Prefix + "_Moving";
		moveStopAnimation = Prefix + "_Move_Stop";
		// Pieces without their own jump, take or stomped clips can be set to borrow the shared
		// Queen or Pawn clips.
		if (UseGenericJumpUpAnimation)
		{
			moveHigherAnimation = "Queen_Jump_Up";
		}
		else
		{
			moveHigherAnimation = Prefix + "_Jump_Up";
		}
		if (UseGenericJumpDownAnimation)
		{
			moveLowerAnimation = "Queen_Jump_Down";
		}
		else
		{
			moveLowerAnimation = Prefix + "_Jump_Down";
		}
		captureStartAnimation = Prefix + "_Capture_Start";
		capturingAnimation = Prefix + "_Capturing";
		captureStopAnimation = Prefix + "_Capture_Stop";
		if (UseGenericTakeUpAnimation)
		{
			captureHigherAnimation = "Queen_Take_Up";
		}
		else
		{
			captureHigherAnimation = Prefix + "_Take_Up";
		}
		if (UseGenericTakeDownAnimation)
		{
			captureLowerAnimation = "Queen_Take_Down";
		}
		else
		{
			captureLowerAnimation = Prefix + "_Take_Down";
		}
		if (HasStompAnimation)
		{
			stompDropAnimation = Prefix + "_Stomp_Drop";
			stompLiftAnimation = Prefix + "_Stomp_Lift";
		}
		if (UseGenericStompedAnimation)
		{
			stompedAnimation = "Pawn_Stomped";
		}
		else
		{
			stompedAnimation = Prefix + "_Stomped";
		}
		// GetBasePosition relies on this child path existing in the piece's rig.
		_baseTransform = transform.Find("Armature/Root/Base");
		startRotation = transform.rotation;
		// Applies an owner set in the scene so the piece starts with the right material and crown.
		if (OwnedByPlayerID != 0)
		{
			SetOwnedByPlayerID(OwnedByPlayerID);
		}
	}
	
	public void SetStartMovingAudio(AudioEffectName audioEffectName)
	{
		startMovingAudio = audioEffectName;
	}
	
	public void SetStopMovingAudio(AudioEffectName audioEffectName)
	{
		stopMovingAudio = audioEffectName;
	}
	
	/// <summary>
	/// Starts a path move. It stores the path and context, turns to face the target, picks the move
	/// or capture clips, and then either plays the start clip (Update steps once it ends) or begins
	/// the first step at once. pathToTarget needs at least one entry, because index 0 is read here.
	/// </summary>
	public void MoveFromBoardSpaceXYToXY(ChessPiece parentChessPiece, int startX, int startY, ArrayList pathToTarget, int targetX, int targetY, ChessPiece targetChessPiece, Scenario scenario)
	{
		this.parentChessPiece = parentChessPiece;
		this.currentX = startX;
		this.currentY = startY;
		this.scenario = scenario;
		this.pathToTarget = pathToTarget;
		this.targetChessPiece = targetChessPiece;
		this.pathStep = 0;
		this.isPlayingFlatGroundAnimationClip = false;
		
		// The target's height is replaced with the piece's own, so LookAt only turns the piece
		// around the vertical axis.
		Vector3 targetPosition = scenario.GetBoardSpaces()[targetX, targetY].GetTopPosition();
		targetPosition = new Vector3(targetPosition.x, this.transform.position.y, targetPosition.z);
		this.transform.LookAt(targetPosition);
		
		this.animList = new string[3];
		// A null target means a plain move; otherwise the capture clips are used and the target is
		// told how it will be taken.
		if (targetChessPiece == null)
		{
			this.isCapturing = false;
			this.animList[0] = moveStartAnimation;
			this.animList[1] = movingAnimation;
			this.animList[2] = moveStopAnimation;
		}
		else
		{
			this.isCapturing = true;
			this.animList[0] = captureStartAnimation;
			this.animList[1] = capturingAnimation;
			this.animList[2] = captureStopAnimation;
		}
		this.isMoving = true;
		
		// For a hopping piece, the travel clip is chosen here from the height change of the first
		// step, and the target is prepared here, because MoveToNextSpace skips clip and sound
		// selection for hoppers. Only hoppers play the start-moving sound at this point.
		if (this.HopToTargetSpace)
		{
			switch(GetNextSpaceType((PotentialMove)pathToTarget[0]))
			{
			case NextSpaceType.Lower:
				if (this.isCapturing)
				{
					this.animList[1] = captureLowerAnimation;
					targetChessPiece.PrepareToBeStompedBy(parentChessPiece);
				}
				else
				{
					this.animList[1] = moveLowerAnimation;
				}
				break;
			case NextSpaceType.Higher:
				if (this.isCapturing)
				{
					this.animList[1] = captureHigherAnimation;
					targetChessPiece.PrepareToBeCapturedBy(parentChessPiece, false);
				}
				else
				{
					this.animList[1] = moveHigherAnimation;
				}
				break;
			default:
				if (this.isCapturing)
				{
					targetChessPiece.PrepareToBeCapturedBy(parentChessPiece, false);
				}
				break;
			}
			animation.Play(animList[0]);
			this.moveState = MoveState.Starting;
			AudioUI.Instance.Play(startMovingAudio);
		}

		// Moving during start is dropped when the first step changes height, or when the path has
		// a single step and MoveDuringStop is also set.
		if (this.MoveDuringStart)
		{
			isMovingDuringStart = true;
			if (!GetNextSpaceType((PotentialMove)pathToTarget[0]).Equals(NextSpaceType.Flat))
			{
				isMovingDuringStart = false;
			}
			else if (this.pathToTarget.Count == 1 && this.MoveDuringStop)
			{
				isMovingDuringStart = false;
			}
		}
		
		// Either wait in Starting for the start clip to end, or start translating now.
		if (!isMovingDuringStart)
		{
			animation.Play(animList[0]);
			this.moveState = MoveState.Starting;
		}
		else
		{
			MoveToNextSpace();
		}
	}
	
	/// <summary>
	/// Compares the current space with the move's space; equal heights, both high or both low,
	/// count as Flat. Because FixedUpdate updates currentX and currentY only after a step lands,
	/// this measures the step about to be taken; for example, a high current space and a low target
	/// gives Lower.
	/// </summary>
	NextSpaceType GetNextSpaceType(PotentialMove move)
	{
		NextSpaceType nextSpaceType = NextSpaceType.Flat;
		bool startIsHigh = scenario.IsBoardSpaceHigh(currentX, currentY);
		bool endIsHigh = scenario.IsBoardSpaceHigh(move.x, move.y);
		if (startIsHigh && !endIsHigh)
		{
			nextSpaceType = NextSpaceType.Lower;
		}
		if (!startIsHigh && endIsHigh)
		{
			nextSpaceType = NextSpaceType.Higher;
		}
		return nextSpaceType;
	}
	
	/// <summary>
	/// Begins one step: it reads the next path entry, sets up the interpolation between the two
	/// spaces' tops at the starting height, picks the clip, duration and sounds from the height
	/// change (non-hoppers only), then resets moveTime and enters Moving. Height is not
	/// interpolated; the piece snaps to the new top when the step lands in FixedUpdate.
	/// </summary>
	void MoveToNextSpace()
	{
		thisMove = (PotentialMove)pathToTarget[pathStep];
		pathStep++;
		startMovePosition = scenario.GetBoardSpaces()[currentX, currentY].GetTopPosition();
		nextMovePosition = scenario.GetBoardSpaces()[thisMove.x, thisMove.y].GetTopPosition();
		// Keeps the starting height, so deltaMovePosition is purely horizontal.
		nextMovePosition = new Vector3(nextMovePosition.x, startMovePosition.y, nextMovePosition.z);
		deltaMovePosition = (nextMovePosition - startMovePosition);
		
		if (!HopToTargetSpace)
		{
			if (isCapturing)
			{
				switch(GetNextSpaceType(thisMove))
				{
				case NextSpaceType.Flat:
					// The flat clip and the flagged movement sound start once per run of flat
					// steps; any height change clears the flag, so the next flat step starts them
					// again.
					if (!isPlayingFlatGroundAnimationClip)
					{
						animation.Play(animList[1]);
						AudioUI.Instance.PlayAndFlagForStop(startMovingAudio);
						isPlayingFlatGroundAnimationClip = true;
					}
					this.secondsToMoveOneSpace = this.baseSecondsToMoveOneSpace;
					targetChessPiece.PrepareToBeCapturedBy(parentChessPiece, false);
					break;
				case NextSpaceType.Lower:
					// pathStep was already incremented, so equality with Count means this is the
					// final step onto the captured piece, and a drop onto it is a stomp.
					if (pathStep.Equals(pathToTarget.Count))
					{
						animation.Play(captureLowerAnimation);
						// The step lasts exactly as long as the clip, so the motion and the
						// animation end together.
						this.secondsToMoveOneSpace = animation.GetClip(captureLowerAnimation).length;
						this.targetChessPiece.PrepareToBeStompedBy(parentChessPiece);
						AudioUI.Instance.StopFlaggedAudio();
						AudioUI.Instance.Play(AudioEffectName.Sweep);
						SetStopMovingAudio(AudioEffectName.Land);
					}
					else
					{
						animation.Play(this.moveLowerAnimation);
						this.secondsToMoveOneSpace = animation.GetClip(this.moveLowerAnimation).length;
						SetStopMovingAudio(AudioEffectName.Land);
					}
					isPlayingFlatGroundAnimationClip = false;
					break;
				case NextSpaceType.Higher:
					if (pathStep.Equals(pathToTarget.Count))
					{
						animation.Play(captureHigherAnimation);
						this.secondsToMoveOneSpace = animation.GetClip(captureHigherAnimation).length;
						this.targetChessPiece.PrepareToBeCapturedBy(parentChessPiece, true);
						SetStopMovingAudio(AudioEffectName.Land);
					}
					else
					{
						animation.Play(moveHigherAnimation);
						this.secondsToMoveOneSpace = animation.GetClip(moveHigherAnimation).length;
					}
					// Both final and intermediate climbs cut the movement sound and play a thump.
					AudioUI.Instance.StopFlaggedAudio();
					AudioUI.Instance.Play(AudioEffectName.Thump);
					isPlayingFlatGroundAnimationClip = false;
					break;
				}
			}
			else
			{
				switch(GetNextSpaceType(thisMove))
				{
				case NextSpaceType.Flat:
					if (!isPlayingFlatGroundAnimationClip)
					{
						animation.Play(movingAnimation);
						AudioUI.Instance.PlayAndFlagForStop(startMovingAudio);
						isPlayingFlatGroundAnimationClip = true;
					}
					this.secondsToMoveOneSpace = this.baseSecondsToMoveOneSpace;
					break;
				case NextSpaceType.Lower:
					animation.Play(moveLowerAnimation);
					this.secondsToMoveOneSpace = animation.GetClip(moveLowerAnimation).length;
					AudioUI.Instance.StopFlaggedAudio();
					AudioUI.Instance.Play(AudioEffectName.Sweep);
					// Land replaces the stop sound only when the height change is the last step;
					// the stored value then stays for later moves until SetStopMovingAudio is
					// called again.
					if (pathStep.Equals(pathToTarget.Count))
					{
						SetStopMovingAudio(AudioEffectName.Land);
					}
					isPlayingFlatGroundAnimationClip = false;
					break;
				case NextSpaceType.Higher:
					animation.Play(moveHigherAnimation);
					this.secondsToMoveOneSpace = animation.GetClip(moveHigherAnimation).length;
					AudioUI.Instance.StopFlaggedAudio();
					AudioUI.Instance.Play(AudioEffectName.Sweep);
					if (pathStep.Equals(pathToTarget.Count))
					{
						SetStopMovingAudio(AudioEffectName.Land);
					}
					isPlayingFlatGroundAnimationClip = false;
					break;
				}
			}
		}
		this.moveTime = 0;
		this.moveState = MoveState.Moving;
	}
	
	/// <summary>
	/// Handles the transitions that wait on clips; the per-step translation runs in FixedUpdate.
	/// </summary>
	void Update()
	{
		switch (moveState)
		{
		case MoveState.Starting:
			if (!animation.isPlaying)
			{
				// Hoppers switch to the travel clip here, and every step then lasts that clip's
				// length, because MoveToNextSpace leaves the duration alone for them.
				if (HopToTargetSpace)
				{
					animation.Play(animList[1]);
					this.secondsToMoveOneSpace = animation.GetClip(animList[1]).length;
					MoveToNextSpace();
				}
				else
				{
					MoveToNextSpace();
				}
			}
			break;
		// isMoving, polled through IsMoving, turns false only after the stop clip ends.
		case MoveState.Stopping:
			if (!animation.isPlaying)
			{
				moveState = MoveState.None;
				isMoving = false;
			}
			break;
		case MoveState.ExecuteSliding:
			Update_VersionOne();
			break;
		}
	}
	void FixedUpdate()
	{
		switch (moveState)
		{
		case MoveState.Moving:
			// FixedUpdate's Time.deltaTime is already scaled by timeScale, so steps keep pace with
			// the clips.
			this.moveTime += Time.deltaTime;
			// For example, a 0.3 s step with a 0.02 s fixed timestep advances pct by about 0.067
			// per tick and lands after about 15 ticks.
			this.pctToDestination = this.moveTime / this.secondsToMoveOneSpace;
			// The clamp sends any overshoot into the landing branch below.
			if (this.pctToDestination > 1.0f)
			{
				this.pctToDestination = 1.0f;
			}
			if (this.pctToDestination < 1.0f)
			{
				Vector3 stepPosition = startMovePosition + this.pctToDestination * this.deltaMovePosition;
				transform.Translate(stepPosition - this.transform.position, Space.World);
			}
			else
			{
				// Landing snaps to the exact top of the space, picking up any height change, and
				// only then updates currentX and currentY so the next GetNextSpaceType measures
				// from here.
				transform.position = scenario.GetBoardSpaces()[thisMove.x, thisMove.y].GetTopPosition();
				this.currentX = thisMove.x;
				this.currentY = thisMove.y;
				// The last entry plays the stop sound and stop clip, and Update finishes the move
				// in Stopping.
				if (this.pathStep == this.pathToTarget.Count)
				{
					AudioUI.Instance.StopFlaggedAudio();
					AudioUI.Instance.Play(stopMovingAudio);
					animation.Play(animList[2]);
					this.moveState = MoveState.Stopping;
				}
				else
				{
					// With MoveDuringStop, the stop clip starts one step early so it plays over
					// the last step; hoppers are excluded.
					if (this.pathStep == this.pathToTarget.Count - 1 && !HopToTargetSpace && MoveDuringStop)
					{
						animation.Play(animList[2]);
					}
					MoveToNextSpace();
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Slide-mode stage machine, run every frame from Update while in ExecuteSliding; it moves at a
	/// fixed velocity instead of interpolating space by space.
	/// </summary>
	void Update_VersionOne()
	{
		float distanceToTarget;
		if (isMoving)
		{
			switch (animationStage)
			{
			// Waits for the start clip, then starts the movement sound and travel clip; a stomping
			// capture goes to stage 3 to reach the lift point first.
			case 0:
				if (!animation.isPlaying)
				{
					AudioUI.Instance.PlayAndFlagForStop(startMovingAudio);
					animationStage = 1;
					if (isCapturing)
					{
						if (isStomping)
						{
							animation.Play(stompLiftAnimation);
							animationStage = 3;
						}
						else
						{
							animation.Play(capturingAnimation);
						}
					}
					else
					{
						animation.Play(movingAnimation);
					}
				}
				break;
			case 1:
				Vector3 delta = velocity * Time.deltaTime;
				distanceToTarget = Vector3.Distance(transform.position, targetPosition);
				// remainingTime is distance divided by speed, and the stop clip starts once the
				// remaining travel fits inside its length. For example, 0.5 units left at 2
				// units/s is 0.25 s, so a 0.3 s stop clip starts now; isStopping keeps it from
				// restarting.
				if (MoveDuringStop)
				{
					float remainingTime = distanceToTarget / velocity.magnitude;
					if (remainingTime <= stopClipTime && !isStopping)
					{
						AudioUI.Instance.StopFlaggedAudio();
						AudioUI.Instance.Play(stopMovingAudio);
						if (isCapturing)
						{
							animation.Play(captureStopAnimation);
						}
						else
						{
							animation.Play(moveStopAnimation);
						}
						isStopping = true;
					}
				}
				// When this frame's step would pass the target, the piece snaps onto it instead of
				// overshooting.
				if (distanceToTarget < delta.magnitude)
				{
					transform.position = targetPosition;
					if (!MoveDuringStop)
					{
						AudioUI.Instance.StopFlaggedAudio();
						AudioUI.Instance.Play(stopMovingAudio);
						if (isCapturing)
						{
							animation.Play(captureStopAnimation);
						}
						else
						{
							animation.Play(moveStopAnimation);
						}
					}
					animationStage = 2;
				}
				else
				{
					transform.Translate(delta, Space.World);
				}
				break;
			// Stage -1 matches no case, so nothing else happens until the next slide call.
			case 2:
				if (!animation.isPlaying)
				{
					isMoving = false;
					animationStage = -1;
				}
				break;
			// Lifts to the point above the target at the piece's own height, turning back toward
			// startRotation on the way. On arrival it plays the drop clip and sets velocity so the
			// drop covers the remaining distance in exactly that clip's length, then returns to
			// stage 1.
			case 3:
				delta = velocity * Time.deltaTime;
				distanceToTarget = Vector3.Distance(transform.position, stompLiftTargetPosition);
				if (distanceToTarget < delta.magnitude)
				{
					transform.position = stompLiftTargetPosition;
					AudioUI.Instance.StopFlaggedAudio();
					animation.Play(stompDropAnimation);
					velocity = (targetPosition - transform.position)/animation.GetClip(stompDropAnimation).length;
					transform.rotation = startRotation;
					animationStage = 1;
				}
				else
				{
					// Progress runs from 0 at the start to 1 at the lift point, measured against
					// startDistance from MoveToPosition_VersionOne.
					float progressToTransitionPoint = 1.0f - (distanceToTarget/startDistance);
					transform.rotation = Quaternion.Lerp(transform.rotation, startRotation, progressToTransitionPoint);
					transform.Translate(delta, Space.World);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Sets up a slide: it faces the target, plays the start clip, records the stop clip's length
	/// for the early-stop check, and derives velocity. Update_VersionOne drives the rest, but only
	/// while moveState is ExecuteSliding.
	/// </summary>
	public void MoveToPosition_VersionOne(Scenario scenario, int x, int y, bool isCapturing)
	{	
		this.scenario = scenario;
		this.isCapturing = isCapturing;
		this.targetPosition = scenario.GetBoardSpaces()[x, y].GetTopPosition();
		transform.LookAt(targetPosition);
		
		isStomping = false;
		if (isCapturing)
		{
			animation.Play(captureStartAnimation);
			this.stopClipTime = animation.GetClip(captureStopAnimation).length;
			// Only pieces that move during neither start nor stop use clip-timed travel, where the
			// whole distance takes one travel clip.
			if (!MoveDuringStart && !MoveDuringStop)
			{
				if (HasStompAnimation)
				{
					// A stomp happens only when the piece stands above the target's top; it first
					// travels horizontally to the point over the target.
					if (transform.position.y > targetPosition.y)
					{
						// Uses the scene object named "Scenario", not the scenario argument.
						GameObject.Find("Scenario").GetComponent<Scenario>().StartHighCapture(transform);
						secondsToMoveOneSpace = animation.GetClip(stompLiftAnimation).length;
						isStomping = true;
						stompLiftTargetPosition = new Vector3(targetPosition.x, transform.position.y, targetPosition.z);
						startDistance = Vector3.Distance(transform.position, stompLiftTargetPosition);
						transform.LookAt(stompLiftTargetPosition);
					}
					else
					{
						secondsToMoveOneSpace = animation.GetClip(capturingAnimation).length;
					}
				}
				else
				{
					secondsToMoveOneSpace = animation.GetClip(capturingAnimation).length;
				}
			}
		}
		else
		{
			animation.Play(moveStartAnimation);
			this.stopClipTime = animation.GetClip(moveStopAnimation).length;
			if (!MoveDuringStart && !MoveDuringStop)
			{
				secondsToMoveOneSpace = animation.GetClip(movingAnimation).length;
			}
		}
		// Clip-timed travel divides the full distance by the clip length; for example, 2 units
		// with a 0.5 s clip gives 4 units/s. Otherwise the unit direction is divided by
		// secondsToMoveOneSpace, giving a speed of 1 / secondsToMoveOneSpace using whatever value
		// that field currently holds (0.3 at first, about 3.3 units/s).
		if ((!MoveDuringStart && !MoveDuringStop) || isStomping)
		{
			if (isStomping)
			{
				velocity = (stompLiftTargetPosition - transform.position)/secondsToMoveOneSpace;
			}
			else
			{
				velocity = (targetPosition - transform.position)/secondsToMoveOneSpace;
			}
		}
		else
		{
			velocity = ((targetPosition - transform.position).normalized)/secondsToMoveOneSpace;
		}
		// Moving during start skips stage 0: travel begins now, and the travel clip is queued
		// behind the start clip.
		if (MoveDuringStart)
		{
			AudioUI.Instance.PlayAndFlagForStop(startMovingAudio);
			animationStage = 1;
			if (isCapturing)
			{
				animation.PlayQueued(capturingAnimation);
			}
			else
			{
				animation.PlayQueued(movingAnimation);
			}
		}
		else
		{
			animationStage = 0;
		}
		// Clearing isStopping lets the early stop fire again on this slide.
		this.isMoving = true;
		this.isStopping = false;
	}
	
	public bool IsMoving()
	{
		return isMoving;
	}
	
	/// <summary>
	/// Only the object itself and its direct children are recolored; deeper descendants keep their
	/// materials.
	/// </summary>
	public void SetMaterial(Material newMaterial)
	{
		if (renderer)
		{
			renderer.material = newMaterial;
		}
		foreach (Transform child in transform)
		{
			if (child.renderer)
			{
				child.renderer.material = newMaterial;
			}
		}
	}
	
	public void UseLightMaterial()
	{
		SetMaterial(LightMaterial);
	}
	
	public void UseDarkMaterial()
	{
		SetMaterial(DarkMaterial);
	}
	
	/// <summary>
	/// Only King pieces are handled; every CrownBase in the hierarchy, at any depth, gets the ID.
	/// </summary>
	public void SetCrownMaterialUsingPlayerID(int id)
	{
		if (Prefix.Equals("King"))
		{
			Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
			foreach(Transform child in transforms)
			{
				if (child.gameObject.GetComponent<CrownBase>())
				{	
					child.gameObject.GetComponent<CrownBase>().SetPlayerID(id);
				}
			}
		}
	}
	
	/// <summary>
	/// An empty name is logged instead of played.
	/// </summary>
	public void PlayAnimation(string animationName)
	{
		if (animationName.Equals(string.Empty))
		{
			Debug.Log(animationName + " unknown in this script");
		}
		else
		{
			animation.Play(animationName);
		}
	}

	public void Stomped()
	{
		PlayAnimation(stompedAnimation);
	}
	
	public Vector3 GetBasePosition()
	{
		return _baseTransform.position;
	}
	
	/// <summary>
	/// Player 1 gets the material the profile chose and player 2 the other; for example, with Dark
	/// chosen, player 1 is dark and player 2 light. Other IDs leave the material alone, though any
	/// nonzero one still reaches the King crown.
	/// </summary>
	public void SetOwnedByPlayerID(int id)
	{
		switch (id)
		{
			case 1:
			if (Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Dark))
			{
				SetMaterial(DarkMaterial);
			}
			else
			{
				SetMaterial(LightMaterial);
			}
			break;
		case 2:
			if (Profile.Instance.GetChessSetMaterial().Equals(ChessSetMaterial.Dark))
			{
				SetMaterial(LightMaterial);
			}
			else
			{
				SetMaterial(DarkMaterial);
			}
			break;
		default:
			break;
		}
		
		if (Prefix.Equals("King") && id != 0)
		{
			SetCrownMaterialUsingPlayerID(id);
		}
	}
	
	/// <summary>
	/// Without a CollisionMesh nothing changes; otherwise any SphereCollider is removed and a
	/// MeshCollider using that mesh is added.
	/// </summary>
	public void SwitchToMeshCollider()
	{
		if (CollisionMesh)
		{
			if (GetComponent<SphereCollider>())
			{
				Destroy(GetComponent<SphereCollider>());
			}
			MeshCollider newCollider = gameObject.AddComponent<MeshCollider>();
			newCollider.sharedMesh = CollisionMesh;
		}
	}
	
	/// <summary>
	/// ExecuteSliding must be set so that Update routes frames to Update_VersionOne; the slide is
	/// always treated as a capture of the target's space.
	/// </summary>
	public void ExecuteSlideToChessPiece(ChessPiece targetChessPiece, Scenario scenario)
	{
		this.targetChessPiece = targetChessPiece;
		
		moveState = MoveState.ExecuteSliding;
		MoveToPosition_VersionOne(scenario, targetChessPiece.GetX(), targetChessPiece.GetY(), true);
	}
}
