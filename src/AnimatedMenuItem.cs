/*
 * Slides a menu element between an off-screen point and its resting point, or makes it appear in
 * place for the Pop style. EnterStage places the item off stage and arms a wait. Update counts the
 * wait down, then steps the position by a velocity fixed when the move began, snapping to the goal
 * once it is within one step. ExitStage reverses the direction; on arrival the item is destroyed,
 * deactivated or left active, according to its flags.
 */
using UnityEngine;

public class AnimatedMenuItem : MonoBehaviour {
	public EntranceStyle entranceStyle;
	public EntranceStyle exitStyle;
	public float waitTime;
	private float waitTimer;
	public float moveTime;
	public bool DestroyAfterExit;
	public float overrideScaleX;
	public float overrideScaleY;
	public Vector3 offstagePosition;
	
	/// <summary>
	/// Resting point, taken from the transform in Awake or set through SetOnStagePosition; every
	/// move ends here or at offstagePosition.
	/// </summary>
	private Vector3 onstagePosition;
	
	/// <summary>
	/// Units per second: the full gap divided by the move duration, so stepping covers it in that
	/// time.
	/// </summary>
	private Vector3 velocity;
	
	public bool isWaiting;
	public bool isMoving;
	public bool isMovingOffStage;
		
	public bool enterStageAtStart;
	public bool enabledAfterExit;
	
	private bool overrideOffstagePosition;
	
	public bool useMotionCurve;
	private float motionCurveStartTime;
	
	void Awake() {
		onstagePosition = transform.position;
		
		if (!overrideOffstagePosition) {SetOffstagePosition(entranceStyle);}
		
		if (enterStageAtStart) {EnterStage();}
		else {transform.position = offstagePosition;}
	}
	
	public void SetOnStagePosition(Vector3 newPosition) {
		onstagePosition = newPosition;
		if (!overrideOffstagePosition) {SetOffstagePosition(entranceStyle);}
		
		if (enterStageAtStart) {EnterStage();}
		else {transform.position = offstagePosition;}
	}
	
	/// <summary>
	/// Handles one phase per frame, the wait and then the move. A Pop entry ends when the wait
	/// ends, by showing the renderer without moving.
	/// </summary>
	void Update() {
		if (isWaiting) {
			waitTimer -= Time.deltaTime;
			if (waitTimer <= 0.0f) {
				isWaiting = false;
				if (entranceStyle.Equals(EntranceStyle.Pop)) {renderer.enabled = true;}
				else {
					isMoving = true;
					motionCurveStartTime = Time.timeSinceLevelLoad;
				}
			}
		} else if (isMoving) {
			
			Vector3 incrementVelocity = velocity * Time.deltaTime;
			
			if (isMovingOffStage) {
				// Snapping once the remaining distance is no more than one step keeps the item
				// from overshooting and swinging about the goal.
				if (Vector3.Distance(transform.position,offstagePosition) > incrementVelocity.magnitude) {
					transform.position += incrementVelocity;
				} else {
					transform.position = offstagePosition;
					isMoving = false;
					
					if (DestroyAfterExit) {Destroy(gameObject);}
					else if (!enabledAfterExit) {gameObject.SetActive(false);}
				}
			} else {
				if (useMotionCurve) {
					Vector3 distance = onstagePosition - offstagePosition;
					float normalizedTime = Mathf.Min(1.0f, (Time.timeSinceLevelLoad - motionCurveStartTime)/moveTime);
					
					// Sine ease-out: at half of moveTime it has covered about 71% of the distance;
					// time is held at 1 so the last frame lands on the on-stage point.
					transform.position = offstagePosition + Mathf.Sin(normalizedTime*Mathf.PI*0.5f)*distance;
					
					if (normalizedTime >= 1.0f) {
						isMoving = false;
					}
					
				} else {
					if (Vector3.Distance(transform.position,onstagePosition) > incrementVelocity.magnitude) {
						transform.position += incrementVelocity;
					} else {
						transform.position = onstagePosition;
						isMoving = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Edges assume an 800x600 layout centred on the screen: for Screen.width 1024 the left edge is
	/// -112 and the right edge 912. Half extents come from localScale unless overridden, so an item
	/// 100 wide entering from the left starts at x = -162, just clear of the edge.
	/// </summary>
	private void SetOffstagePosition(EntranceStyle direction) {
		float cameraLeftEdge = -((Screen.width-800)*0.5f);
		float cameraRightEdge = 800.0f+((Screen.width-800)*0.5f);
		float cameraTopEdge = 600.0f+((Screen.height-600)*0.5f);
		float cameraBottomEdge = -((Screen.height-600)*0.5f);
		
		float scaleX = transform.localScale.x/2.0f;
		if (overrideScaleX != 0.0f) {scaleX = overrideScaleX;}
		float scaleY = transform.localScale.y/2.0f;
		if (overrideScaleY != 0.0f) {scaleY = overrideScaleY;}
		
		switch(direction) {
			case EntranceStyle.FromLeft:
				offstagePosition = new Vector3(cameraLeftEdge-scaleX, onstagePosition.y, onstagePosition.z);
				break;
			case EntranceStyle.FromRight:
				offstagePosition = new Vector3(cameraRightEdge+scaleX, onstagePosition.y, onstagePosition.z);
				break;
			case EntranceStyle.FromBottom:
				offstagePosition = new Vector3(onstagePosition.x, cameraBottomEdge-scaleY, onstagePosition.z);
				break;
			case EntranceStyle.FromTop:
				offstagePosition = new Vector3(onstagePosition.x, cameraTopEdge+scaleY, onstagePosition.z);
				break;
			case EntranceStyle.Pop:
				offstagePosition = onstagePosition;
				break;
		}
	}
	
	/// <summary>
	/// EnterStage loads waitTimer from the waitTime field, so the parameter must be written after
	/// that call to take effect.
	/// </summary>
	public void EnterStageAfterWaitingForSeconds(float waitTime) {
		EnterStage();
		waitTimer = waitTime;
	}
	
	public void EnterStage() {
		EnterStage(moveTime);
	}
	
	/// <summary>
	/// Recomputes the off-stage point from the given style even when SetOffstagePositionOverride
	/// has pinned it.
	/// </summary>
	public void EnterStage(float duration, EntranceStyle style) {
		SetOffstagePosition(style);
		EnterStage(duration);
	}
	
	/// <summary>
	/// A zero duration snaps to the resting point with no wait. Otherwise, going from x = -162 to
	/// 400 in 0.5 s gives a velocity of 1124 units per second; the motion curve instead uses
	/// moveTime directly.
	/// </summary>
	public void EnterStage(float duration) {
		moveTime = duration;
		
		gameObject.SetActive(true);
		
		if (duration == 0.0f) {
			transform.position = onstagePosition;
			isWaiting = false;
			isMoving = false;
			isMovingOffStage = false;
		} else {
			transform.position = offstagePosition;
			isWaiting = true;
			isMoving = false;
			isMovingOffStage = false;
			velocity = (onstagePosition-offstagePosition)/duration;
			waitTimer = waitTime;
			
			if (entranceStyle.Equals(EntranceStyle.Pop)) {renderer.enabled = false;}
		}
	}
	
	public void ExitStage() {
		ExitStage(moveTime);
	}
	
	/// <summary>
	/// Movement starts on the next Update unless a wait is still pending, because Update checks the
	/// wait phase first.
	/// </summary>
	public void ExitStage(float duration) {
		
		if (duration == 0.0f) {waitTime = 0.0f;}
		
		// The test is on entranceStyle, so items that pop in are deactivated at once instead of
		// moving out.
		if (entranceStyle.Equals(EntranceStyle.Pop)) {gameObject.SetActive(false);}
		else {
			if (!overrideOffstagePosition) {SetOffstagePosition(exitStyle);}
			isMovingOffStage = true;
			isMoving = true;
			velocity = (offstagePosition-onstagePosition)/duration;
		}
	}
	
	public bool IsMoving() {
		return isMoving;
	}
	
	/// <summary>
	/// Pins the off-stage point, so Awake, SetOnStagePosition and ExitStage stop recomputing it.
	/// </summary>
	public void SetOffstagePositionOverride(Vector3 newPosition) {
		overrideOffstagePosition = true;
		offstagePosition = newPosition;
	}
}
