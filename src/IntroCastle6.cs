using UnityEngine;

/// <summary>
/// After 6 s, fades to white over 0.9 s, then loads nextLevelName.
/// </summary>
public class IntroCastle6 : MovieSequence 
{			
	//delay after starting to fade up the title screen
	private float delayToFade = 6f;		//'default' priority
	private float fadeTime = 0.9f;
	
	private bool fadingOut = false;
	
	public string nextLevelName;	//the level to load at the end. Set through inspector for big flexibility.
	
	protected override void OnAwake ()
	{
	}
	
	protected override void OnStartSequence () 
	{
	}
	
	protected override void Process ()
	{	
		if (!fadingOut)
		{
			delayToFade -= Time.deltaTime;
				
			if (delayToFade <= 0)
			{
				GameObject.Find ("FadeWhite").GetComponent<UnlitFader>().FadeIn (fadeTime);
				
				fadingOut = true;
			}
		}
		else
		{
			// Waits out the same length as the fade before loading.
			fadeTime -= Time.deltaTime;
				
			if (fadeTime <= 0)
				Application.LoadLevel (nextLevelName);
		}
	}
	
	protected override void OnStop ()
	{
		
	}
}
