using UnityEngine;

/// <summary>
/// Raycasts mouse clicks and sends OnTap and Drag to this object only when its own collider is hit
/// first.
/// </summary>
public class MouseInput : MonoBehaviour
{
	private bool isHeld = false;
	
	private Vector2 previousMousePosition = Vector2.zero;

	public bool IsHeld ()
	{
		return isHeld;
	}
	
	void Update ()
	{
		if (Input.GetButtonDown ("Fire1"))
		{
			//Make ray and fire it into the scene
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;
			
			//If we hit this game object
			if (Physics.Raycast (ray, out hitInfo, 1000f) && hitInfo.collider.gameObject.Equals (gameObject))
			{
				isHeld = true;
				
				//Execute the tap method; this is defined in each object that garners user input via TouchInput / MouseInput
				gameObject.SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		if (isHeld)
		{
			//Send drag
			gameObject.SendMessage("Drag", new Vector2(Input.mousePosition.x - previousMousePosition.x, Input.mousePosition.y - previousMousePosition.y),
				SendMessageOptions.DontRequireReceiver);
		}
		
		if (Input.GetButtonUp ("Fire1"))
			isHeld = false;
		
		// Updated every frame, so the first Drag after a press measures only that frame's
		// movement.
		previousMousePosition = Input.mousePosition;
	}
}
