/*
 * A movie sequence whose only work, on stop, is loading the next trailer scene.
 */
using UnityEngine;

public class A1Kingdom : MovieSequence
{
	protected override void Process ()
	{
	}
	
	protected override void OnAwake ()
	{
	}
	
	protected override void OnStop ()
	{
		TrailerSequence.Instance.LoadNextLevel();
	}
	
	protected override void OnStartSequence ()
	{
	}
}
