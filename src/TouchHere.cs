using UnityEngine;

/// <summary>
/// Move icon that pulses while hovered and moves the active piece to its square when tapped.
/// </summary>
public class TouchHere : ActionIcon 
{
	public Material TouchHereActive;	//full transparency for touchHere, full opacity for this texture
	
	private bool isFlashing = false;
	private float flashTimer;
	private float flashTimerMax = 0.5f;
	private float minAlpha = 0.15f;
	private float maxAlpha = 0.5f;
	private float deltaAlpha;
	private int alphaMod = -1;		//start by lowering alpha
	
	private Material touchHereBase;	
	
	private Scenario scenario;
	
	void Start ()
	{		
		scenario = GameObject.Find ("Scenario").GetComponent<Scenario>();

		deltaAlpha = maxAlpha - minAlpha;
		
		//make sure we're not changing the original material
		touchHereBase = renderer.material;
		
		Color currentColor = renderer.material.color;
		currentColor.a = maxAlpha;
		renderer.material.color = currentColor;
	}
	
	void Update ()
	{
		//Flash the effect
		if (isFlashing)
		{
			//does a linear flashing between minAlpha to maxAlpha over the course of timerMax seconds
			//in a 'z' pattern
			
			flashTimer += alphaMod * Time.deltaTime;
			
			if (flashTimer < 0)
			{
				flashTimer = 0;
				alphaMod *= -1;
			}
			
			if (flashTimer > flashTimerMax)
			{
				flashTimer = flashTimerMax;
				alphaMod *= -1;
			}
			
			//get the 'a' value
			Color currentColor = renderer.material.color;
			currentColor.a = minAlpha + (flashTimer / flashTimerMax) * deltaAlpha;
			renderer.material.color = currentColor;
		}
	}
	
	//when this action button is tapped
	public override void OnTap ()
	{
		if (!readyToDie)
		{			
			//This is normal movement (not in a tutorial or something)
			if (!scenario.IsForcedSelectionEnabled () && !scenario.IsChessPieceSelectionBlocked ())
				activeChessPiece.MoveToXY (x, y);
			
			else 
			{
				if (scenario.IsForcedSelectionEnabled ())
					Debug.Log("Forced selection");
				
				if (scenario.IsChessPieceSelectionBlocked ())
					Debug.Log ("Selection Blocked");
			}
		}
	}
	
	public void MouseOver ()
	{
		if (!isFlashing)
		{
			isFlashing = true;
			
			flashTimer = flashTimerMax;
			
			renderer.material = TouchHereActive;
		}
	}
	
	public void MouseAway ()
	{
		if (isFlashing)
		{
			isFlashing = false;
			
			renderer.material = touchHereBase;
			
			Color currentColor = renderer.material.color;
			currentColor.a = maxAlpha;
			renderer.material.color = currentColor;
		}
	}
}
