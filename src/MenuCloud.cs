/*
 * Drifts a cloud leftwards once it has first been rendered. While wrapping is on, an off-screen
 * cloud is moved back to a fixed position on the right; the inspector flag or DoNotReset turns
 * wrapping off.
 */
using UnityEngine;

public class MenuCloud : MonoBehaviour
{
	public float velocityX;
	public bool doNotResetAtEdgeOfScreen;
	
	private bool resetAtEdgeOfScreen = true;
	private bool waitedUntilVisible = false;
	private Vector3 resetPosition;

	
#region MonoBehaviour
	
	void Awake()
	{
		resetAtEdgeOfScreen = !doNotResetAtEdgeOfScreen;
	}
	
	void Start()
	{
		float resetX = 800 + (Screen.width - 800) * 0.5f;
		// For a 1024-wide screen resetX is 912, so the cloud returns to x = 911 plus half its x
		// scale, keeping its y and z.
		resetPosition = new Vector3(resetX + transform.localScale.x * 0.5f - 1f, transform.position.y, transform.position.z);
	}
	
	void Update()
	{
		if(waitedUntilVisible)
		{
			if(resetAtEdgeOfScreen && !renderer.isVisible)
			{
				transform.position = resetPosition;
			}
		}
		else
		{
			if(renderer.isVisible)
			{
				waitedUntilVisible = true;
			}
		}
	}
	
	void FixedUpdate()
	{
		if(waitedUntilVisible)
		{
			transform.Translate(Vector3.left * velocityX * Time.deltaTime);
		}
	}
	
	#endregion
	
	public void DoNotReset()
	{
		resetAtEdgeOfScreen = false;
	}
	

}
