/*
 * Drives a camera rig whose child is the scene's "Side Camera", so rotating or moving the rig
 * orbits or carries that camera. Initialize must run after Awake: it sets the main camera's pose
 * and field of view, then records the rest pose that SnapToGameCamera restores. Update is a small
 * state machine. Default handles a timed glide, arrow-key and drag rotation, auto rotation and
 * following a target while widening the field of view. ExecuteIntro and CinematicRotation sweep
 * the rig's yaw along an eased curve, and only ExecuteIntro snaps back on its own. LateUpdate
 * records the mouse position so the next Update can measure the drag since the previous frame.
 */
using UnityEngine;

public class BoardCamera : MonoBehaviour 
{
    /// <summary>
    /// Default is the enum's zero value, so a new component starts in Default until a cinematic
    /// method changes the state.
    /// </summary>
    private enum CameraState { Default, CinematicRotation, ExecuteIntro }

    /// <summary>
    /// Base field of view, which Initialize replaces with cameraFOVOverride when that is nonzero;
    /// deltaFOV is the most that the follow-target dilation adds on top of it.
    /// </summary>
    private float perspectiveFOV = 30.0f;
    private float deltaFOV = 20.0f;
    /// <summary>
    /// Seconds for the dilation curve in Update to rise from the base field of view to its peak and
    /// fall back.
    /// </summary>
    private float dialateDuration = 1.5f;

    // TROUBLESHOOTING OVERRIDES
    public Vector3 cameraPosOverride;
    /// <summary>
    /// A zero vector, or a zero FOV, means "no override" throughout, so an override of exactly zero
    /// cannot be expressed.
    /// </summary>
    public Vector3 cameraRotOverride;
    public float cameraFOVOverride;
    
    private Camera perspectiveCamera;
    private CameraState state;
    private GameObject orthoCamera;
    /// <summary>
    /// isMoving is true while a glide started by MoveToVectorOverTime runs, and manual rotation is
    /// skipped during that time.
    /// </summary>
    private bool isMoving, playerIsRotating;
    /// <summary>
    /// rotationSpeed is the auto-rotation rate in degrees per second, read by Update while
    /// isAutoRotating is set.
    /// </summary>
    private float rotationVelocityY, rotationTimer, rotationSpeed;
    private float dialateTimer;
    /// <summary>
    /// While targetTransform is non-null, Update keeps the side camera at targetOffset from it and
    /// runs the field-of-view dilation.
    /// </summary>
    private Transform targetTransform;
    private Vector3 targetOffset;
    /// <summary>
    /// startPosition and startRotation are the rig pose that SnapToGameCamera restores;
    /// startRotation comes from Awake and startPosition from Initialize.
    /// </summary>
    private Vector3 startPosition;
    private Quaternion startRotation;
    private bool isAutoRotating;

    private Vector3 moveToPosition;
    private float moveSpeed;

    /// <summary>
    /// World-space pose of the side camera as captured at the end of Initialize, restored by
    /// SnapToGameCamera unless an override is set.
    /// </summary>
    private Vector3 startCamPosition;
    private Quaternion startCamRotation;
    private Vector3 moveToCamPosition;
    private Vector3 camMoveToPosition;
    
    /// <summary>
    /// Euler angles assigned in Initialize; MoveToVectorOverTime reuses them, so that method relies
    /// on Initialize having run.
    /// </summary>
    private Vector3 camRotation;

    // Player rotation

    private Vector2 previousMousePosition;
    
    // Cinematic
    
    private float cinematicTimer;
    /// <summary>
    /// Shared by both cinematic states: the timer runs from 0 toward cinematicTimerMax, and the
    /// rig's yaw eases from the "from" angle to the "to" angle in degrees.
    /// </summary>
    private float cinematicTimerMax;
    private float cinematicRotateFromAngle;
    private float cinematicRotateToAngle;

    private CursorControl cursorControl;

    public BoardCamera() {}

    void Awake()
    {  
        // The side camera becomes a child of the rig, which is what makes every rig rotation below
        // an orbit around the rig's pivot.
        perspectiveCamera = GameObject.Find("Side Camera").GetComponent<Camera>();
        perspectiveCamera.gameObject.transform.parent = transform;

        orthoCamera = GameObject.Find("Top Camera");

        // Taken before anything has turned the rig, so it is the rig's scene rotation.
        startRotation = transform.rotation;

        isMoving = false;

        previousMousePosition = Vector2.zero;

        // Default auto-rotation rate of 9 degrees per second, kept when AutoRotate() is called
        // without an argument.
        rotationSpeed = 9.0f;

        cursorControl = GameObject.Find("CursorControl").GetComponent<CursorControl>();
    }

    /// <summary>
    /// Positions the main camera at (10, 9, 0) looking down at 45 degrees, unless inspector
    /// overrides are set, and records the rest pose; a mission scenario then starts in the slow
    /// orbit.
    /// </summary>
    public void Initialize(int sizeX, int sizeY, bool isMissionScenario)
    {
        float posX = 10;
        float posY = 9;
        float posZ = 0;

        camRotation = new Vector3(45, 270, 0);
        if (cameraPosOverride.Equals(Vector3.zero))
        {
            Camera.main.transform.position = new Vector3(posX, posY, posZ);
        }
        else
        {
            Camera.main.transform.position = cameraPosOverride;
        }
        if (cameraRotOverride.Equals(Vector3.zero))
        {
            Camera.main.transform.localRotation = Quaternion.Euler(camRotation);
        }
        else
        {
            Camera.main.transform.localRotation = Quaternion.Euler(cameraRotOverride);
        }
        if (cameraFOVOverride != 0f)
        {
            perspectiveFOV = cameraFOVOverride;
        }
        Camera.main.fieldOfView = perspectiveFOV;
        // A neutral gray background with each channel at 63/255.
        Camera.main.backgroundColor = new Color(63.0f / 255.0f, 63.0f / 255.0f, 63.0f / 255.0f);
        
        // Captured after the main camera pose is applied, so SnapToGameCamera returns to the pose
        // as of this point.
        startPosition = transform.position;

        startCamPosition = perspectiveCamera.transform.position;
        startCamRotation = perspectiveCamera.transform.rotation;

        if (isMissionScenario)
        {
            RotateAroundScene();
        }
    }

    private void Update()
    {

        switch (state)
        {
            case CameraState.Default:

                if (isMoving)
                {
                    // MoveTowards advances at a constant rate and lands exactly on the goal once
                    // the remaining distance is within one step, so the equality test below ends
                    // the glide.
                    transform.position = Vector3.MoveTowards(transform.position, moveToPosition, moveSpeed * Time.deltaTime);
                    isMoving = transform.position != moveToPosition;
                }
                else
                {
                    // Traditional Camera Maneuvering (with keyboard)
                    if (Input.GetKey(KeyCode.RightArrow))
                    {
                        // One degree per frame, so the keyboard turn rate depends on the frame
                        // rate.
                        transform.Rotate(Vector3.up * 1.0f);                        
                    }
                    if (Input.GetKey(KeyCode.LeftArrow))
                    {
                        transform.Rotate(Vector3.up * -1.0f);  
                    }                
                    
                    // Add check for Mouse Down. We need to use the mouse drag to rotate.
                    if(cursorControl.IsCameraRotating())
                    {
                        // Position updates based on Mouse Position.
                        float changeInX = Input.mousePosition.x - previousMousePosition.x;
                        // Drag rotation is 0.2 degrees per pixel of horizontal mouse travel since
                        // the previous frame; for example, a 50-pixel drag turns the rig 10
                        // degrees.
                        changeInX = changeInX * 0.2f;
                        transform.Rotate(Vector3.up * changeInX);
                    }                                                                         
                }

                // Auto rotation runs whether or not a glide is in progress.
                if (isAutoRotating)
                {
                    transform.Rotate(Vector3.up * (rotationSpeed * Time.deltaTime));
                }

                if (targetTransform != null)
                {
                    dialateTimer += Time.deltaTime;

                    // The elapsed fraction is clamped to 1 and passed through sin(fraction·π). At
                    // 0.75 s of 1.5 s the fraction is 0.5 and sin gives 1, so the FOV is 30 + 20 =
                    // 50; from 1.5 s on, sin(π) is about 0 and the view settles back at the base.
                    float factor = Mathf.Min(1.0f, dialateTimer / dialateDuration);
                    factor = Mathf.Sin(factor * Mathf.PI);

                    Camera.main.fieldOfView = perspectiveFOV + (deltaFOV * factor);

                    // The offset was fixed in SetTargetTransform, so the camera keeps the same
                    // relative position as the target moves.
                    perspectiveCamera.transform.position = targetTransform.position + targetOffset;
                }

                break;
            
            case CameraState.ExecuteIntro:
                {
                    if (cinematicTimer < cinematicTimerMax)
                    {
                        cinematicTimer += Time.deltaTime;

                        float angleDifference = cinematicRotateToAngle - cinematicRotateFromAngle;

                        // Ease-in-out curve: sin(-π/2 + π·t) runs from -1 to 1 and (1 + s)/2 maps
                        // it to 0..1. At t = 0 this gives 0, at t = 0.5 it gives 0.5, and at t = 1
                        // it gives 1, so the sweep starts and ends slowly.
                        float progress = Mathf.Sin(-(Mathf.PI * 0.5f) + (Mathf.PI * (cinematicTimer / cinematicTimerMax)));
                        progress = (1.0f + progress) / 2.0f;

                        transform.rotation = Quaternion.Euler(Vector3.up * (cinematicRotateFromAngle + (progress * angleDifference)));
                    }
                    else
                    {
                        // When the intro's time is up, the camera returns to the game view, which
                        // also puts the state back to Default.
                        SnapToGameCamera();
                    }
                }
                break;

            case CameraState.CinematicRotation:

                // Unlike the intro, this state does not end by itself: after the duration the rig
                // holds its last angle until something calls SnapToGameCamera.
                cinematicTimer += Time.deltaTime;

                if (cinematicTimer <= cinematicTimerMax)
                {
                    float angleDifference = cinematicRotateToAngle - cinematicRotateFromAngle;

                    float progress = Mathf.Sin(-(Mathf.PI * 0.5f) + (Mathf.PI * (cinematicTimer / cinematicTimerMax)));
                    progress = (1.0f + progress) / 2.0f;

                    transform.rotation = Quaternion.Euler(Vector3.up * (cinematicRotateFromAngle + (progress * angleDifference)));
                }

                break;
        }
    }

    /// <summary>
    /// Sets a new rate and starts the continuous yaw applied in Update; the overload below restarts
    /// it at the current rate.
    /// </summary>
    public void AutoRotate(float newSpeed)
    {
        rotationSpeed = newSpeed;
        isAutoRotating = true;
    }

    public void AutoRotate()
    {
        AutoRotate(rotationSpeed);
    }
    
    /// <summary>
    /// Starts the orbit at the stored rotationSpeed and widens the side camera to 60 degrees;
    /// SnapToGameCamera is what stops it.
    /// </summary>
    public void RotateAroundScene()
    {
        perspectiveCamera.fieldOfView = 60.0f;
        isAutoRotating = true;
    }

    /// <summary>
    /// Puts everything back to the game view: Default state, base FOV, no auto rotation and no
    /// follow target. It restores the rig pose and the side camera pose, and the inspector
    /// overrides take precedence over the captured start pose.
    /// </summary>
    public void SnapToGameCamera()
    {
        state = CameraState.Default;
        perspectiveCamera.fieldOfView = perspectiveFOV;
        isAutoRotating = false;
        targetTransform = null;
        transform.position = startPosition;
        transform.rotation = startRotation;

        if (!cameraPosOverride.Equals(Vector3.zero))
            perspectiveCamera.transform.position = cameraPosOverride;
        else
            perspectiveCamera.transform.position = startCamPosition;

        if (!cameraRotOverride.Equals(Vector3.zero))
            perspectiveCamera.transform.rotation = Quaternion.Euler(cameraRotOverride);           
        else perspectiveCamera.transform.rotation = startCamRotation;
    }

    /// <summary>
    /// Toggles which of the side camera and the top camera renders; exactly one is enabled after
    /// each call.
    /// </summary>
    public void CamSwitch()
    {
        if (perspectiveCamera.enabled)
        {
            perspectiveCamera.enabled = false;
            orthoCamera.camera.enabled = true;
        }
        else
        {
            perspectiveCamera.enabled = true;
            orthoCamera.camera.enabled = false;
        }
    }

    /// <summary>
    /// Resets to the game view, sets a fixed low close-up pose on the side camera, then moves the
    /// rig to the given point, either at once or over moveTime seconds.
    /// </summary>
    public void MoveToVectorOverTime(Vector3 moveToPosition, float moveTime)
    {
        SnapToGameCamera();
        perspectiveCamera.transform.position = new Vector3(4.0f, 1.6f, 0);
        // With camRotation at (45, 270, 0), this sets pitch 20; the next line tilts 5 more degrees
        // about the camera's own X axis, for about 15.
        perspectiveCamera.transform.localRotation = Quaternion.Euler(camRotation + (Vector3.left * 25));
        perspectiveCamera.transform.Rotate(Vector3.left * 5.0f);

        // A zero duration jumps straight to the point, which also avoids dividing by zero below.
        if (moveTime == 0)
            transform.position = moveToPosition;
        else
        {
            this.moveToPosition = moveToPosition;
            // Constant speed so arrival takes moveTime, e.g. 6 units over 2 s = 3 units/s.
            // Update clears isMoving on arrival, giving keyboard and drag rotation back.
            moveSpeed = Vector3.Distance(moveToPosition, transform.position) / moveTime;
            isMoving = true;
        }
    }

    /// <summary>
    /// LateUpdate runs after every Update in the frame, so the position stored here is "last frame"
    /// when the next Update computes the drag delta.
    /// </summary>
    void LateUpdate()
    {
        previousMousePosition = Input.mousePosition;
    }

    /// <summary>
    /// Centres the rig on the target with identity rotation and places the camera behind it at the
    /// given distance and height, aimed at lookAtPosition. It then sweeps the rig's yaw from base +
    /// sweep/2 to base − sweep/2 over the duration. For a player 1 piece the base is 180, so a
    /// 90-degree sweep goes from 225 to 135.
    /// </summary>
    public void CinematicRotationAroundPosition(GameObject targetObject, float distance, float height, Vector3 lookAtPosition, float sweepRotation, float duration, float rollRotation)
    {
        state = CameraState.CinematicRotation;

        // Cinematic Sequence
        this.transform.position = targetObject.transform.position;
        
        this.transform.rotation = Quaternion.identity;
        float rotation = 0.0f;

        if (targetObject.GetComponent<ChessPiece>() && targetObject.GetComponent<ChessPiece>().playerID == 1)
        {
            rotation = 180.0f;
        }

        // The rig has identity rotation here, so forward is world +Z and the camera sits on the −Z
        // side before the rig is turned.
        perspectiveCamera.transform.position = this.transform.position + (Vector3.up * height) + (this.transform.forward * -distance);
        perspectiveCamera.transform.LookAt(lookAtPosition);
        rotation += sweepRotation * 0.5f;
        this.transform.rotation = Quaternion.Euler(Vector3.up * rotation);

        cinematicTimer = 0.0f;
        cinematicTimerMax = duration;

        cinematicRotateFromAngle = rotation;
        cinematicRotateToAngle = rotation - sweepRotation;
    }

    /// <summary>
    /// Frames two positions: the rig pivots at their midpoint, and the camera starts there 0.75 up,
    /// looks at the predator at the same height and backs off along its view by the pieces'
    /// distance. A fixed 45-degree sweep then runs from +22.5 to −22.5 degrees, and Update snaps
    /// back to the game view when the duration ends.
    /// </summary>
    public void CinematicExecuteIntro(Vector3 predatorPosition, Vector3 victimPosition, float duration)
    {
        state = CameraState.ExecuteIntro;

        Vector3 lookAtPosition = predatorPosition + ((victimPosition - predatorPosition) / 2);

        float distance = Vector3.Distance(predatorPosition, victimPosition);

        // Cinematic Sequence
        this.transform.position = lookAtPosition;
        this.transform.rotation = Quaternion.identity;

        perspectiveCamera.transform.position = lookAtPosition + (Vector3.up * 0.75f);
        perspectiveCamera.transform.LookAt(predatorPosition + (Vector3.up * 0.75f));
        perspectiveCamera.transform.Translate(Vector3.back * distance * 1.0f, Space.Self);

        perspectiveCamera.fieldOfView = 50.0f;

        float sweepRotation = 45.0f;

        // Turning the rig after the camera is placed carries the child camera around, and 22.5
        // degrees matches cinematicRotateFromAngle, so the first Update frame has no jump.
        this.transform.Rotate(Vector3.up * sweepRotation * 0.5f);

        cinematicTimer = 0.0f;
        cinematicTimerMax = duration;

        cinematicRotateFromAngle = sweepRotation * 0.5f;
        cinematicRotateToAngle = -sweepRotation * 0.5f;
    }

    /// <summary>
    /// Replaces only the camera's pitch and keeps its world yaw and roll.
    /// </summary>
    public void SetRotationX(float x)
    {
        float eulerY = perspectiveCamera.transform.rotation.eulerAngles.y;
        float eulerZ = perspectiveCamera.transform.rotation.eulerAngles.z;

        perspectiveCamera.transform.rotation = Quaternion.Euler(new Vector3(x, eulerY, eulerZ));
    }

    /// <summary>
    /// The height is relative to the rig; with the rig at y = 2, SetPositionY(1.5) puts the camera
    /// at world y 3.5 and leaves x and z unchanged.
    /// </summary>
    public void SetPositionY(float y)
    {
        float x = perspectiveCamera.transform.position.x;
        float z = perspectiveCamera.transform.position.z;

        y = y + transform.position.y;

        perspectiveCamera.transform.position = new Vector3(x, y, z);
    }

    /// <summary>
    /// Starts following t from the camera's current relative position and restarts the dilation
    /// timer; t must not be null, since its position is read at once.
    /// </summary>
    public void SetTargetTransform(Transform t)
    {
        targetTransform = t;
        dialateTimer = 0;
        targetOffset = perspectiveCamera.transform.position - t.position;
    }

    /// <summary>
    /// Both overloads pass the shake to the CameraShake component on the side camera.
    /// </summary>
    public void Shake(float duration)
    {
        perspectiveCamera.GetComponent<CameraShake>().Shake(duration);
    }

    public void Shake()
    {
        perspectiveCamera.GetComponent<CameraShake>().Shake();
    }
    
    /// <summary>
    /// True only while neither cinematic state is active.
    /// </summary>
    public bool IsInDefaultState()
    {
        bool result = false;
        if (state.Equals(CameraState.Default))
        {
            result = true;
        }
        return result;
    }
}
