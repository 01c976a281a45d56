using UnityEngine;

/// <summary>
/// One timed part of a movie scene: it starts startDelay seconds after the level loads, begins its
/// actors, runs for duration seconds and then stops. Subclasses add their own behaviour through
/// OnAwake, OnStartSequence, Process (each frame while running) and OnStop.
/// </summary>
public abstract class MovieSequence : MonoBehaviour
{
	//configured through inspector
	public GameObject[] Actors;	//each carries an ActorScript, begun when the sequence starts
	public float startDelay;	//seconds after the level loads
	public float duration;		//seconds the sequence runs
	
	private bool isRunning = false;
	private bool isStopped = false;
	private float timer;
	
	protected abstract void OnAwake ();
	protected abstract void OnStartSequence ();
	protected abstract void Process ();
	protected abstract void OnStop ();
	
	void Awake ()
	{
		OnAwake ();
	}
	
	void Update ()
	{
		if (isStopped)
			return;
		
		if (!isRunning)
		{
			if (Time.timeSinceLevelLoad < startDelay)
				return;
			
			isRunning = true;
			foreach (GameObject actor in Actors)
				actor.GetComponent<ActorScript>().Begin ();
			OnStartSequence ();
		}
		
		Process ();
		
		timer += Time.deltaTime;
		if (timer >= duration)
		{
			isStopped = true;
			OnStop ();
		}
	}
}
