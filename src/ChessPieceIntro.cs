/*
 * Animates a piece dropping into place. StartMoving lifts it 10 units above its current spot and
 * sets a staggered delay. Update then counts the delay down, plays a swoosh, moves the piece down
 * at constant speed, eases the last two units, and snaps it into place with a thump. WaitToDrop
 * and StartToDrop pause and resume the whole sequence.
 */
using UnityEngine;

public class ChessPieceIntro : MonoBehaviour 
{

	public bool isMoving;
	public bool isWaiting;

	bool isWaitingToDrop;

	Vector3 targetPosition;
	Vector3 startPosition;

	float brakeDistance = 2f;
	float travelTime = 1;

	float delayTimer;

	Vector3 velocity;


	public void StartMoving (int x, int y, float originX, float originY, bool dropDown) 
	{
		// reverse x's
		x = (x - 7) * -1;

		targetPosition = transform.position;
		startPosition = new Vector3(targetPosition.x, targetPosition.y + 10f, targetPosition.z);

		transform.position = startPosition;

		velocity = (targetPosition - startPosition) / travelTime;

		isWaiting = true;

		// the delay before chess pieces come down
		// they need to hide underneath the board
		float dropDelay = 0.2f;
		if(dropDown == false) dropDelay=0f;
		// Later columns and rows wait longer: an input x of 7 reverses to 0 and, at y 0 with
		// dropDown, waits 0.2 s; an input x of 0 becomes 7 and waits about 0.2 + 0.7 + 0.59 = 1.49
		// s.
		delayTimer = dropDelay + ( (x) + (y) )*0.1f + Mathf.Sin(x/7f) * 0.7f;
	}


	void Update () 
	{
		if(isWaitingToDrop == false)
		{
			if(isWaiting) 
			{
				delayTimer -= Time.deltaTime;
				if(delayTimer <= 0f)
				{
					isWaiting = false;
					isMoving = true;
					AudioUI.Instance.Play(AudioEffectName.Swoosh);
				}
			}
			else if(isMoving) 
			{
				float distanceToTarget = Vector3.Distance(transform.position, targetPosition);

				if(distanceToTarget < brakeDistance) 
				{
					if(distanceToTarget < 0.01f) 
					{
						transform.position = targetPosition;
						isMoving = false;

						// play a sound here
						AudioUI.Instance.Play(AudioEffectName.Thump);
					}
					else 
					{
						// Speed scales by sin(distance/2), so it falls from about 0.84 of full
						// speed at 2 units toward zero near the target.
						transform.position += velocity * Time.deltaTime * (Mathf.Sin(distanceToTarget/brakeDistance));
					}
				}
				else 
				{
					transform.position += velocity * Time.deltaTime;
				}
			}
		}
	}


	public void WaitToDrop()
	{
		isWaitingToDrop = true;
	}


	public void StartToDrop()
	{
		isWaitingToDrop = false;
	}

}
