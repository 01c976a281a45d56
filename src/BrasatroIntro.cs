/*
 * Counts down the logo hold time, then starts a white fade transition and counts down its duration
 * before asking the trailer sequence for the next scene; both inspector timers are used up in
 * place.
 */
using UnityEngine;

public class BrasatroIntro : MonoBehaviour 
{
	public float watchLogoDuration;
	public float fadeDuration;
	
	bool fadeHasStarted;
	
	// Update is called once per frame
	void Update () 
	{
		if (!fadeHasStarted)
		{
			watchLogoDuration -= Time.deltaTime;
			if (watchLogoDuration <= 0)
			{
				fadeHasStarted = true;
				GameObject.Find("TransitionObjects").GetComponent<TransitionObjects>().LoadTransition
					(TransitionType.FadeWhite, true, fadeDuration);
			}
		}	
		else
		{
			fadeDuration -= Time.deltaTime;
			if (fadeDuration < 0)
			{
				TrailerSequence.Instance.LoadNextLevel();
			}
		}
	}
}
