/*
 * Movie sequence that, when started, adds a Jumper to the first actor's spawned object so it hops
 * in place, and removes that Jumper on stop.
 */
using UnityEngine;

public class Castle1_Intro_Enemies : MovieSequence
{
	protected override void OnAwake () 
	{
	}
	
	protected override void OnStartSequence ()
	{
		//Make the first enemy jump in place
		Jumper jumper = Actors[0].GetComponent<ActorScript>().GetActorGameObject().AddComponent<Jumper>();
		
		jumper.SetValues(0.7f, 0.5f, 0.3f);
		jumper.StartJumping ();
	}
	
	protected override void Process () 
	{
		//nothing
	}
	
	protected override void OnStop () 
	{
		//Stop idling
		Destroy (Actors[0].GetComponent<ActorScript>().GetActorGameObject().GetComponent<Jumper>());
	}
}
