/*
 * Moves its object in a straight line from where it stands to a target over a set time.
 * MoveToPositionOverTime records the start and the offset, and Update scales that offset by
 * elapsed time over duration, clamped at 1 so the last frame lands on the target.
 */
using UnityEngine;

public class Mover : MonoBehaviour {
	private bool isMoving;
	
	private float timer;
	private float duration;
	
	private Vector3 deltaPosition;
	
	private Vector3 startPosition;
	private Vector3 targetPosition;
	
	public void MoveToPositionOverTime(Vector3 position, float duration) {
		isMoving = true;
		
		timer = 0.0f;
		this.duration = duration;
		
		startPosition = transform.position;
		targetPosition = position;
		
		deltaPosition = targetPosition-startPosition;
	}
	               
	void Update() {
		if (isMoving) {
			timer += Time.deltaTime;
			float normalTime = timer/duration;
			
			if (normalTime >= 1.0f) {
				normalTime = 1.0f;
				isMoving = false;
			}
			
			transform.position = startPosition+deltaPosition*normalTime;
		}
	}
}
