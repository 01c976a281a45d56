using UnityEngine;

/// <summary>
/// Currently does nothing per frame.
/// </summary>
public class IntroCastle2 : MovieSequence 
{			
	//delay after starting to fade up the title screen
	public float delayUntilTitleFadesIn;
	private bool titleVisible = false;

	protected override void OnAwake ()
	{
	}
	
	protected override void OnStartSequence () 
	{
	}
	
	protected override void Process ()
	{
			
	}
	
	protected override void OnStop ()
	{
		
	}
}
