using UnityEngine;

/// <summary>
/// Scripted cut-scene actor: it spawns or reuses a model, waits out the delay, moves it in a
/// straight line to the end marker, then may remove it.
/// </summary>
public class ActorScript : MonoBehaviour 
{
	//flags
	public bool ShowAtStart;
	public bool RemoveAtEnd;
	public bool OwnedByPlayer2;
	
	//objects
	public Material AltMaterial; //typically use for things like pillars; should be in prop directory; OwnedByPlayer2 flag is ignored
	public GameObject ActorModel;
	public GameObject StartPositionMarker;	//this is a simple mesh-less gameobject with a transform component sitting in the level somewhere
	public GameObject EndPositionMarker;		//The position of this object is read in through script and the gameobject is immediately inactivated (not viewable)
	
	//Support for optional actor spawning - you can reference this for each subsequent spawn and it will not spawn a new actor
	//but it will move the previous one; you must flag 'removeAtEndOfMovement' to be false to make this work.
	//this is very useful for having a series of actors move to various points in a level
	//note - the attached actorscript must 'spawn in' by default before making this work
	//note 2 - there's no accommodation for things like AltMaterial below; there's a lookup in spawn; using this would
	//make for some messy code but could be doable
	public GameObject UseActorFromActorScript;	//Set to the object to reference to prevent respawning the same model
	
	//Setting a time for an actor to enter from an alt start position
	public float delay = 0f;		//-1 for immediate, otherwise - delay in seconds before spawning
	
	//How long it should take the actor to get to the end point
	public float moveTime;
	public float removalDelay;
	public string AnimationName;	//Optional animation to play on start; remember to loop only if needed

	//Inner workings
	private bool isActivated = false;	//turned on once Begin is called
	
	private bool hasStartedMoving = false; //alows actor to spawn but wait a little first
	private bool finishedMoving = false;

	private GameObject actor;
	private Vector3 startPosition;
	private Vector3 endPosition;
	
	private float rotationRate;	//DegreesPerSecond
	private float rotationTime = 0;	//0 to 1, just goes up from zero over the course of the movement
	//it will be used as the seed for a slerp from start rotation to end rotation
	
	private Quaternion startRotation;
	private Quaternion endRotation;
	
	private Vector3 velocity;

	void Awake ()
	{
		// Markers are read before being disabled; both must be assigned.
		startPosition = StartPositionMarker.transform.position;
		startRotation = StartPositionMarker.transform.rotation;
		
		endPosition = EndPositionMarker.transform.position;
		endRotation = EndPositionMarker.transform.rotation;
		
		StartPositionMarker.SetActive (false);
		EndPositionMarker.SetActive (false);
		
		//Calculate the velocity per second
		velocity = (endPosition - startPosition) / moveTime;
		
		// rotationTime reaches 1 after moveTime seconds, which completes the Slerp.
		rotationRate = 1f / (moveTime);
	}
	
	void Start ()
	{
		if (ShowAtStart)
			SpawnActor ();
	}
	
	public void Begin ()
	{
		//Spawn the actor here, so that it's not visible at the start of the level
		if (!ShowAtStart)
			SpawnActor ();
		
		isActivated = true;		
	}
	
	void Update ()
	{
		//If the script wasn't inactive, and the actor hasn't been destroyed
		if (isActivated && actor)
		{
			//If the actor is willing and able to move
			if (hasStartedMoving && !finishedMoving)
			{
				//Move until we reach the end position
				if (Vector3.Distance (actor.transform.position, endPosition) > (velocity * Time.deltaTime).magnitude)
				{
					//Linear Move towards end position
					actor.transform.position += velocity * Time.deltaTime;
					
					//Linear Rotation towards end rotation
					//Slerp is the method used for linear movement but between two final points
					rotationTime += rotationRate * Time.deltaTime;
					
					//Only non-actors (props) are rotated here
					if (!actor.tag.Equals ("Actor"))
						actor.transform.rotation = Quaternion.Slerp(startRotation, endRotation, rotationTime);
				}
				else
				{
					//Cleanup end point
					actor.transform.position = endPosition;
					
					if (!actor.tag.Equals ("Actor"))
						actor.transform.rotation = endRotation;
					
					//Indicate to the rest of the world we're done
					finishedMoving = true;
				}	
			}
			//Allow you to set a delay to shake up the enemies, clear them as thye go along, etc etc
			else
			{
				// delay counts down only after Begin, so it measures time since activation.
				delay -= Time.deltaTime;
				
				if (delay <= 0)
					hasStartedMoving = true;
			}
			
			//When finished this and told to remove it...
			if (finishedMoving && RemoveAtEnd)
			{
				//...Timedown and remove the actor
				removalDelay -= Time.deltaTime;
				
				if (removalDelay <= 0)
				{	
					// Only the actor model is destroyed; this script and its markers remain.
					Destroy (actor);
					
					//All of the other local gameobjects such as the position markers will be cleaned up once
					//this instance of the Object is destroyed
				}
			}
		}
	}
	
	//For access by other version scripts
	public GameObject GetActorGameObject ()
	{
		// Throws if no actor has been spawned yet, so referenced actors must already exist.
		return actor.gameObject;
	}
	
	private void SpawnActor ()
	{			
		//Test for copy
		if (UseActorFromActorScript != null)
			actor = UseActorFromActorScript.GetComponent<ActorScript>().GetActorGameObject();
		else	//make it
		{
			actor = (GameObject)Instantiate (ActorModel, startPosition, ActorModel.transform.rotation);
		}
		
		//Check--is it an actor or a prop?
		if (actor.tag.Equals ("Actor"))
		{		
			if (OwnedByPlayer2)
				actor.GetComponent<GameActor>().SetOwnedByPlayerID (2);
			else
				actor.GetComponent<GameActor>().SetOwnedByPlayerID (1);

			
			//Apply animations if it is an actor
			if (AnimationName != string.Empty)
				actor.GetComponent<GameActor>().PlayAnimation (AnimationName);
		}
		//As a prop we don't care about the animation so we will special case this property
		else if (actor.GetComponent<ChessPieceProp>() != null)
		{
			//Test for ownership
			if (OwnedByPlayer2)
				actor.GetComponent<ChessPieceProp>().SetOwnedByPlayerID (2);
			else
				actor.GetComponent<ChessPieceProp>().SetOwnedByPlayerID (1);
		}
		//Alt material assignment
		else if (AltMaterial != null)
			actor.renderer.material = AltMaterial;
	}
}
