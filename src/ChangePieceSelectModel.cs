/*
 * Makes a menu piece model clickable. On a left-click it raycasts from the menu camera and, if
 * this object is hit, reports a Transformed event with the model's piece type to the Scenario.
 */
using UnityEngine;

public class ChangePieceSelectModel : MonoBehaviour 
{
	private Camera menuCamera;
    private Scenario scenario;
	
	/*------------------------------------------------------------------------------------------*
	| Name: Start
	| Description: Called after all Awake() methods.
	*------------------------------------------------------------------------------------------*/
	
	void Start () 
	{
		menuCamera = GameObject.Find("MenuCamera").GetComponent<Camera>();
        scenario = GameObject.Find("Scenario").GetComponent<Scenario>();
	}

	void Update () 
	{
		if(Input.GetButtonDown("Fire1"))
		{
			Ray ray = menuCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			// Only the nearest collider within 1000 units counts, so another object in front of
			// this model takes the click.
			if (Physics.Raycast(ray, out hit, 1000))
			{
				if (hit.collider.gameObject.Equals(gameObject))
				{
					OnTap ();
				}
			}
		}	
	}
	
	public void OnTap()
	{       
        this.scenario.CreateGenericEvent(gameObject.GetComponent<ChessPieceDisplay>().pieceType, PieceEvent.Transformed);
	}
}
