/*
 * Moves the object by velocity per second each frame, in local or world space. A positive duration
 * at Awake disables it after that many seconds, so velocity (0,2,0) for 3 seconds moves it about 6
 * units.
 */
using UnityEngine;

public class SimpleTranslation : MonoBehaviour 
{
	public bool useLocalSpace;
	public Vector3 velocity;
	public float duration;
	
	private bool useDuration;
	
	void Awake()
	{
		if (duration > 0)
		{
			useDuration = true;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (useLocalSpace)
		{
			transform.Translate(velocity*Time.deltaTime, Space.Self);
		}
		else
		{
			transform.Translate(velocity*Time.deltaTime, Space.World);	
		}
		
		if (useDuration)
		{
			duration -= Time.deltaTime;
			if (duration <= 0)
			{
				this.enabled = false;
			}
		}
	}
}
