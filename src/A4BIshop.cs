/*
 * A movie sequence that, on stop, has the scene's FadeInLights object restore lighting from black
 * over two seconds.
 */
using UnityEngine;

public class A4BIshop : MovieSequence
{
	protected override void Process ()
	{
	}
	
	protected override void OnAwake ()
	{
	}
	
	protected override void OnStop ()
	{
		// fade from black
		GameObject.Find("FadeInLights").GetComponent<FadeInLights>().FadeIn(2.0f);
	}
	
	protected override void OnStartSequence ()
	{
	}
}
