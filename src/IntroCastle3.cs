/*
 * Movie sequence whose awake, start, per-frame and stop hooks do nothing.
 */
using UnityEngine;

public class IntroCastle3 : MovieSequence
{		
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
