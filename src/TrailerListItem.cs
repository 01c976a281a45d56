/*
 * Starts disabled and shifted 100 units right. FadeInAfterDelay enables it, and after the delay it
 * starts the UnlitFader fade and slides back to its original position over fadeTime.
 */
using UnityEngine;

public class TrailerListItem : MonoBehaviour 
{
	float delay;
	float fadeTime;
	
	float timer;
	bool isFadingIn;
	
	Vector3 targetPosition;
	
	float offsetX = 100;
	
	void Awake()
	{
		this.enabled = false;
		targetPosition = transform.position;
		transform.position += Vector3.right*offsetX;
	}
	
	public void FadeInAfterDelay(float delay, float fadeTime)
	{
		this.delay = delay;		
		this.fadeTime = fadeTime;
		
		this.enabled = true;
		timer = fadeTime;
	}
	
	void Update()
	{
		delay -= Time.deltaTime;
		if (delay <= 0)
		{
			if (isFadingIn)
			{
				timer -= Time.deltaTime;
				if (timer <= 0)
				{
					timer = 0;
					this.enabled = false;
				}
				// With fadeTime 1 and timer 0.5 the item sits 50 units right of its target; at
				// timer 0 it arrives.
				transform.position = targetPosition + Vector3.right*(offsetX*(timer/fadeTime));	
			}
			else
			{
				GetComponent<UnlitFader>().FadeIn(fadeTime);
				isFadingIn = true;
			}
		}
	}
}
