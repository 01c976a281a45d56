/*
 * After delay seconds, parents this object to targetTransform; if duration was positive at Awake,
 * it is unparented once duration more seconds pass.
 */
using UnityEngine;

// lock onto Transform, with optional initial delay and optional duration
public class LockToTransform : MonoBehaviour 
{
	public float delay;
	public float duration;
	public Transform targetTransform;

	bool isLockedToTransform;
	bool useDuration;
	
	void Awake()
	{
		if (duration > 0)
		{
			useDuration = true;
		}
	}
	
	void Update () 
	{
		if (isLockedToTransform)
		{
			if (useDuration)
			{
				duration -= Time.deltaTime;
				if (duration <= 0)
				{
					transform.parent = null;
				}	
			}	
		}
		else
		{
			delay -= Time.deltaTime;
			if (delay <= 0)
			{
				// Setting parent keeps the current world position, so the object follows the
				// target from where it is.
				transform.parent = targetTransform;
				isLockedToTransform = true;
			}

		}
	}
}
