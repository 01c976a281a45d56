using UnityEngine;

/// <summary>
/// Slides a square in from off-board after a delay that depends on its position, then brakes near
/// the target.
/// </summary>
public class BoardSpaceIntro : MonoBehaviour
{
	public bool isMoving = false;
	public bool isWaiting = false;
	
	private Vector3 targetPosition;
	private Vector3 startPosition;
	private float delayTimer = 0f;
	
	//movement
	private float brakeDistance = 3f;
	
	private Vector3 velocity;
	private float travelTime = 1f;
	
	public void StartMoving (int x, int y)
	{
		// Mirrors x so that 0..7 becomes 7..0 and the diagonal and start side follow the mirrored
		// column.
		x = (x - 7) * -1;
		
		//Set the starting and ending position
		targetPosition = transform.position;
		
		if (x == y)
			startPosition = new Vector3 (targetPosition.x - 10, targetPosition.y, targetPosition.z + 10);
		else if (x > y)
			startPosition = new Vector3 (targetPosition.x - 10, targetPosition.y, targetPosition.z);
		else
			startPosition = new Vector3 (targetPosition.x, targetPosition.y, targetPosition.z + 10);
		
		transform.position = startPosition;
		
		//determin movement rate - normal velocity
		velocity = (targetPosition - startPosition) / travelTime;
		
		//Start waitng to start the moving - based off the ups and downs
		isWaiting = true;	//this will be turned off in Update() - must call it each frame
		// Example: mirrored x = 7, y = 0 gives 0.7 + sin(1)·0.7 ≈ 1.29 seconds.
		delayTimer = (x + y) * 0.1f + Mathf.Sin (x / 7f) * 0.7f;
	}
	
	void Update ()
	{
			if (isWaiting)
			{
				delayTimer -= Time.deltaTime;
				
				if (delayTimer <= 0)
				{
					isWaiting = false;
					isMoving = true;
					
					//sfx
					if (AudioUI.Instance)
						AudioUI.Instance.Play (AudioEffectName.Swoosh);
				}
			}
			else if (isMoving)
			{
				//normal movement
				
				//distance remaining
				float distance = Vector3.Distance (transform.position, targetPosition);
				
				//if near the end, 'brake' to a stop
				if (distance < brakeDistance)
				{
					if (distance < 0.01f)
					{
						transform.position = targetPosition;
						
						isMoving = false;
					}
					else
					{
						//sin curve braking
						transform.position += (velocity * Time.deltaTime * Mathf.Sin(distance / brakeDistance));				
					}
				}
				else
					transform.position += velocity * Time.deltaTime;				
			}
	}
}
