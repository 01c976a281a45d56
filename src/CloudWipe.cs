using UnityEngine;

/// <summary>
/// Slides a cloud from one scale-width right of its placed position, through that position, and on
/// to the left until it leaves view.
/// </summary>
public class CloudWipe : MonoBehaviour
{
	private bool activated = false;
	private bool movingToEnd = false;

	private float timeToReachHalfScreen;
	private float timer;
	
	private Vector3 startPosition;
	private Vector3 midPosition;
	private Vector3 endPosition;
	
	void Awake()
	{
		// With localScale.x of 10, the cloud starts 10 units right of its placed position and aims
		// to end 10 units left of it.
		startPosition = transform.position + (Vector3.right) * transform.localScale.x;
		midPosition = transform.position;
		endPosition = transform.position + (Vector3.left) * transform.localScale.x;

		transform.position = startPosition;
	}

	/// <summary>
	/// The half time is the time for each leg: start to middle, then middle onwards.
	/// </summary>
	public void CrossScreen(float timeToReachHalfScreen)
	{
		this.timeToReachHalfScreen = timeToReachHalfScreen;
		activated = true;
	}
	
	void Update()
	{
		if (activated)
		{
			timer += Time.deltaTime;
			if (movingToEnd)
			{
				Vector3 delta = endPosition - midPosition;				
				if (!renderer.isVisible)
				{
					Destroy(gameObject);
				}
				else
				{
					// Progress is not clamped, so the cloud keeps going past endPosition until the
					// renderer is no longer visible and the object is destroyed.
					transform.position = midPosition + delta * (timer / timeToReachHalfScreen);
				}
			}
			else
			{
				Vector3 delta = midPosition - startPosition;
				transform.position = startPosition + delta * (timer / timeToReachHalfScreen);
				// The position is set before this check, so the first leg can end slightly past
				// the middle; the timer then restarts for the second leg.
				if (timer > timeToReachHalfScreen)
				{	
					timer = 0;
					movingToEnd = true;
				}
			}
		}	
	}
}
