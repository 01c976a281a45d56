using UnityEngine;
/// <summary>
/// Repeatedly jumps in a half-sine arc from where it stood at Start, pausing timeToWait between
/// jumps.
/// </summary>
public class Jumper : MonoBehaviour
{
	public bool isJumping = false;
	
	public float timer = 0;
	
	public float timeToWait = 0;
	public float jumpTime = 0;
	public float jumpHeight = 0;

	private Vector3 basePosition;

	void Start ()
	{
		// A zero value means unset and is randomised, so an explicit zero cannot be kept.
		if (timeToWait == 0)
			timeToWait = Random.Range(1, 4);
		
		if (jumpTime == 0)
			jumpTime = Random.Range (0.5f, 1.5f);
		
		if (jumpHeight == 0)
			jumpHeight = jumpTime;
		
		basePosition = transform.position;
		
		// About 30% of jumpers begin by waiting rather than jumping.
		if (Random.Range(0f, 1f) > 0.7f)
			timer = timeToWait;
		else
			isJumping = true;
	}
	
	public void SetValues (float timeToWait, float jumpTime, float jumpHeight)
	{
		this.timeToWait = timeToWait;
		this.jumpTime = jumpTime;
		this.jumpHeight = jumpHeight;
	}
	
	public void StartJumping ()
	{
		timer = 0;
		
		isJumping = true;
	}

	void Update ()
	{
		if (isJumping)
		{
			timer += Time.deltaTime;
			
			float offset = (timer / jumpTime);	//regular
			
			// Halving limits the sine to 0..π, one arc up and down; the clamps guard against float
			// drift.
			offset *= 0.5f;	//half circle
			
			float curveApplied = Mathf.Sin (offset * Mathf.PI * 2);
			
			if (curveApplied > 1)
				curveApplied = 1;
			
			if (curveApplied < 0)
				curveApplied = 0;
			
			transform.position = basePosition + Vector3.up * curveApplied * jumpHeight;
			
			if (timer >= jumpTime)
			{
				//Once it lands it goes back into waiting mode for a chance to jump back up
				isJumping = false;
				timer = timeToWait;
			}
		}
		else
		{
			timer -= Time.deltaTime;
			
			if (timer <= 0)
			{
				//This mode serves to start the jump once the timer zeroes out
				isJumping = true;
				timer = 0;
			}
		}
	}
}
