/*
 * Chooses the cursor icon and sends hover and tap messages each frame. Unless rotate mode is
 * active, it raycasts from the menu camera first and then the scene camera to find the object
 * under the cursor. It sends MouseOver and MouseAway when that object changes. A left click
 * broadcasts OnTap to the hovered object, or enters rotate mode over empty space. A right click or
 * Ctrl also enters rotate mode, which lasts until a button or Ctrl is released. BoardCamera reads
 * that mode through IsCameraRotating.
 */
using UnityEngine;

/*------------------------------------------------------------------------------------------*
| CONTROLS THE PRESENTATION OF THE CURSOR.
*------------------------------------------------------------------------------------------*/

public class CursorControl : MonoBehaviour 
{
	private Camera menuCamera;
	private Camera sceneCamera;
	
	private bool usingRotateCursor;
	
	/// <summary>
	/// SetCursor indexes both this array and cursorData by the CursorType value, so entry i in each
	/// must belong to the cursor type whose value is i.
	/// </summary>
	public Texture2D[] cursorIcon;
    public Texture2D cursorDebugTarget;
	private CursorData[] cursorData;
	private CursorType activeCursor;
	
	private GameObject hoverObject;
    private GameObject menuObject;
    private GameObject sceneObject;

    private Scenario scenario;

    public CursorControl() {}

	/*------------------------------------------------------------------------------------------*
	| Name: Awake
	| Description: Called once, first of the initialization routine calls.
	*------------------------------------------------------------------------------------------*/
	
	private void Awake()
	{
		// Nine entries, one per cursor type; the offset is the click hotspot in pixels from the
		// icon's top-left corner.
		cursorData = new CursorData[9];
		
		cursorData[0] = new CursorData(CursorType.Arrow);
		cursorData[0].offset = new Vector2(0f, 0f);
		
		cursorData[1] = new CursorData(CursorType.Boot);
		cursorData[1].offset = new Vector2(0f, 0f);
		
		cursorData[2] = new CursorData(CursorType.Cancel);
    	cursorData[2].offset = new Vector2(16f, -21f);
		
		cursorData[3] = new CursorData(CursorType.Deselect);
		cursorData[3].offset = new Vector2(0f, 0f);
		
		cursorData[4] = new CursorData(CursorType.Knife);
		cursorData[4].offset = new Vector2(0f, 0f);
		
		cursorData[5] = new CursorData(CursorType.Point);
		cursorData[5].offset = new Vector2(0f, 0f);
		
		cursorData[6] = new CursorData(CursorType.Sacrifice);
		cursorData[6].offset = new Vector2(0f, 0f);
		
        cursorData[7] = new CursorData(CursorType.Target);
    	cursorData[7].offset = new Vector2(16f, -21f);
		
		cursorData[8] = new CursorData(CursorType.Rotate);
		cursorData[8].offset = new Vector2(16f, -16f);
	}
	
	/*------------------------------------------------------------------------------------------*
	| Name: Start
	| Description: Call after all Awake() methods, but before any Update().
	*------------------------------------------------------------------------------------------*/
	
	private void Start()
	{
		menuCamera = GameObject.Find("MenuCamera").GetComponent<Camera>();

		// The scene camera is optional; without it only menu objects are detected and the cursor
		// otherwise stays an arrow.
		if (GameObject.Find("Side Camera"))
		{
			sceneCamera = GameObject.Find("Side Camera").GetComponent<Camera>();
		}
		
		SetCursor(CursorType.Arrow);

        if (GameObject.Find("Scenario"))
        {
            scenario = GameObject.Find("Scenario").GetComponent<Scenario>();
        }
	}

    private void OnGUI()
    {
        if (Profile.Instance.__cursorTargetVisible)
        {
            // GUI coordinates start at the top-left while mouse coordinates start at the
            // bottom-left, so y is flipped; the 32-pixel marker is centred on the pointer.
            GUI.DrawTexture(new Rect(Input.mousePosition.x - 32 * 0.5f, Screen.height - Input.mousePosition.y - 32 * 0.5f, 32, 32), this.cursorDebugTarget);
        }
    }

	/*------------------------------------------------------------------------------------------*
	| Name: SetCursorType
	| Description: Load in the specified cursor from the array of cursors.
	*------------------------------------------------------------------------------------------*/
	
	private void SetCursor(CursorType type)
	{
		Cursor.SetCursor(cursorIcon[(int) type], cursorData[(int) type].offset, CursorMode.Auto);
		activeCursor = type;
	}

	/*------------------------------------------------------------------------------------------*
	| Name: Update
	| Description: Evaluates what menu or scene item the player is hovering over and updates
	| the cursor accordingly.
	*-----------------------------------------------------------------------------------------*/
	
	private void Update()
	{
        // If we're rotating our camera, we need to stay in this mode. Player input is managed elsewhere.
        
        if (usingRotateCursor)
        {
            // Releasing any of these ends rotate mode, even if a different input started it.
            if (Input.GetMouseButtonUp(0) ||
                Input.GetMouseButtonUp(1) ||
                Input.GetKeyUp(KeyCode.LeftControl) ||
                Input.GetKeyUp(KeyCode.RightControl))
            {
                this.UseRotateCursor(false);
            }
        }

        // Otherwise, do detection routines as required.

        else
        {
            // Select the proper mouse cursor based on what we're hovering over.

            this.menuObject = GetObjectUnderCursorUsingCamera(menuCamera);

            // A menu object under the cursor always takes priority over the scene.
            if (menuObject)
            {
                // Work happens only when the hovered object changes, so MouseOver is sent once on
                // entry rather than every frame.
                if (this.hoverObject != menuObject)
                {
                    this.MouseOver(menuObject);
                }
            }

            else if (sceneCamera)
            {
                this.sceneObject = GetObjectUnderCursorUsingCamera(sceneCamera);

                if (this.sceneObject)
                {
                    if (this.hoverObject != sceneObject)
                    {
                        // The three component checks run in order and each match calls MouseOver
                        // again, so a later match replaces the cursor chosen by an earlier one.
                        bool hasTrigger = false;

                        // Do pieces first, because we need to do this before anything else.

                        if (this.sceneObject.GetComponent<ChessPiece>())
                        {
                            MouseOver
                            (
                                this.sceneObject,
                                this.sceneObject.GetComponent<ChessPiece>().GetCursorType()
                            );

                            hasTrigger = true;
                        }

                        // TouchHere shows the boot cursor only while the scenario allows choosing
                        // pieces.
                        if (this.sceneObject.GetComponent<TouchHere>() && scenario.IsChessPieceSelectionBlocked() == false)
                        {
                            MouseOver(this.sceneObject, CursorType.Boot);

                            hasTrigger = true;
                        }

                        if (this.sceneObject.GetComponent<TouchableObject>())
                        {
                            MouseOver
                            (
                                this.sceneObject,
                                this.sceneObject.GetComponent<TouchableObject>().GetCursorType()
                            );

                            hasTrigger = true;
                        }

                        // A hit object with none of these components counts as empty space.
                        if (!hasTrigger)
                        {
                            MouseAway();
                        }
                    }

                    else
                    {
                        // If we're on the same object, but changing states.
                        // Should only happen for punch combat.

                        // 1 - Update piece cursors themselves.

                        if (this.sceneObject.GetComponent<ChessPiece>())
                        {
                            // Still over the same piece: its cursor type can change while it is
                            // hovered, so the icon is updated only when it differs.
                            CursorType chessPieceCursor =
                                this.sceneObject.GetComponent<ChessPiece>().GetCursorType();

                            if (chessPieceCursor != this.activeCursor)
                            {
                                this.SetCursor(chessPieceCursor);
                            }
                        }
                        
                        // 2 - Update clickable cursors in our hover zone.

                        if (this.sceneObject.GetComponent<TouchableObject>())
                        {
                            CursorType touchableCursor =
                                this.sceneObject.GetComponent<TouchableObject>().GetCursorType();

                            // Touchable objects get their cursor set every frame while hovered.
                            this.SetCursor(touchableCursor);
                        }
                    }
                }
                else
                {
                    this.MouseAway();
                }
            }

            else
            {
                this.MouseAway();
            }
            
            // And note rotation states as updated.
            
            if (Input.GetMouseButtonDown(1) ||
                Input.GetKeyDown(KeyCode.LeftControl) ||
                Input.GetKeyDown(KeyCode.RightControl))
            {
                this.UseRotateCursor(true);
            }
            else if (Input.GetMouseButtonDown(0))
            {                
                // A left click on empty space rotates the camera; on an object it sends OnTap to
                // that object and its children.
                if (this.hoverObject == null)
                {
                    this.UseRotateCursor(true);
                }
                else
                {
                    this.hoverObject.BroadcastMessage(
						"OnTap" , SendMessageOptions.DontRequireReceiver
					);
                }
            }
		}
	}

	/// <summary>
	/// Returns the nearest collider's object within 1000 units along the ray through the mouse, or
	/// null.
	/// </summary>
	private GameObject GetObjectUnderCursorUsingCamera(Camera camera)
	{
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit, 1000))
		{
			return hit.collider.gameObject;
		}

        return null;
	}
	
	/// <summary>
	/// The previous object gets MouseAway before the new one gets MouseOver, so at most one object
	/// is in the hovered state.
	/// </summary>
	private void MouseOver(GameObject targetObject, CursorType cursorType)
	{
		if (this.hoverObject != null)
		{
			this.hoverObject.BroadcastMessage("MouseAway",
				SendMessageOptions.DontRequireReceiver);
		}

		targetObject.BroadcastMessage("MouseOver", SendMessageOptions.DontRequireReceiver);

		this.hoverObject = targetObject;

		this.SetCursor(cursorType);
	}

	private void MouseOver(GameObject targetObject)
	{
		// Menu objects use the pointing cursor.
		this.MouseOver(targetObject, CursorType.Point);
	}
	
	private void MouseAway()
	{
		// If we're over an object currently, notify it of the break.
		
		if (this.hoverObject != null)
		{
			this.hoverObject.BroadcastMessage("MouseAway",
				SendMessageOptions.DontRequireReceiver);

			this.hoverObject = null;
		}
		
		this.SetCursor(CursorType.Arrow);
	}
	
	/// <summary>
	/// Entering or leaving rotate mode sets the rotate or arrow icon, but leaves the hovered object
	/// as it was.
	/// </summary>
	public void UseRotateCursor(bool newValue)
	{
		this.usingRotateCursor = newValue;

		if (this.usingRotateCursor)
		{
			this.SetCursor(CursorType.Rotate);
		}
		else
		{
			this.SetCursor(CursorType.Arrow);
		}
	}
    
    public bool IsCameraRotating()
    {
        return this.usingRotateCursor;
    }
}
