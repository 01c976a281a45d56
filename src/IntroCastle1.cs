using UnityEngine;

/// <summary>
/// Turns the curtains in opposite directions by angleToRotate after a delay.
/// </summary>
public class IntroCastle1 : MovieSequence 
{		
	//configured through inspector
	public GameObject curtainLeft;
	public GameObject curtainRight;
		
	//delay after starting to fade up the title screen
	public float delayUntilCurtainOpen = 0f;
	
	//time to open curtains in seconds
	public float timeToCurtainOpen;
	
	public float angleToRotate;
	
	//Internal-only triggers & variables
	private float timer;
	private float rotationPerSecond;

	protected override void OnAwake ()
	{
		//prepare the value for multiplying with deltaTime
		timer = timeToCurtainOpen;
		// timeToCurtainOpen must be non-zero. Example: 90 degrees over 2 s gives 45 per second.
		rotationPerSecond = angleToRotate / timeToCurtainOpen;
		
		Screen.showCursor = false;

	}
	
	protected override void OnStartSequence () 
	{
		//nothing
	}
	
	protected override void Process ()
	{		
		//Open the curtains
		if (delayUntilCurtainOpen <= 0)
		{
			if (timer > 0)
			{
				// Time is checked before it is subtracted, so the last frame can turn the curtains
				// slightly past angleToRotate.
				curtainLeft.transform.Rotate (Vector3.up * -rotationPerSecond * Time.deltaTime, Space.World);
				curtainRight.transform.Rotate (Vector3.up * rotationPerSecond * Time.deltaTime, Space.World);
				
				timer -= Time.deltaTime;
			}
		}
		else
			delayUntilCurtainOpen -= Time.deltaTime;
	}
	
	protected override void OnStop ()
	{
	}
}
