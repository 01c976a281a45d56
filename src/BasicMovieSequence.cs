using UnityEngine;

/// <summary>
/// Sequence with no extra behaviour beyond MovieSequence.
/// </summary>
public class BasicMovieSequence : MovieSequence 
{	
	protected override void OnAwake ()
	{
		//nothing by default
	}
	
	protected override void OnStartSequence ()
	{
		//nothing
	}
	
	protected override void Process ()
	{
		//nothing
	}
	
	protected override void OnStop ()
	{
		//nothing
	}
}
