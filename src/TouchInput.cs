using UnityEngine;

//Provides Touch-based events to parent (any object with a collider)

public class TouchInput : MonoBehaviour 
{
	private bool isHeld = false;
	
	public bool IsHeld ()
	{
		return isHeld;
	}
	
	/// <summary>
	/// isHeld resets every frame, so it is true only in frames with a Moved touch over this object.
	/// </summary>
	void Update () 
	{		
		isHeld = false;
		
		foreach (Touch touch in Input.touches)
		{
			//Make ray and fire it into the scene
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit hitInfo;
			
			//If we hit this game object
			if (Physics.Raycast (ray, out hitInfo, 1000.0f) && hitInfo.collider.gameObject.Equals (gameObject))
			{
				if (touch.phase == TouchPhase.Began)
				{
					//Execute the tap method; this is defined in each object that garners user input via TouchInput / MouseInput
					gameObject.SendMessage ("OnTap", SendMessageOptions.DontRequireReceiver);
				}
				
				// Only the first moving touch per frame sends Drag; any others are ignored.
				if (touch.phase == TouchPhase.Moved && !isHeld)
				{
					//Execute the drag method; this is defined in each object that garners user input via TouchInput / MouseInput
					gameObject.SendMessage ("Drag", touch.deltaPosition, SendMessageOptions.DontRequireReceiver);
					
					isHeld = true;
				}
			}
		}
	}
}
