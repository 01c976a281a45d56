using UnityEngine;

public class AnimMoveTest : MonoBehaviour {

	// Update is called once per frame
	void Update () { 
	
		// Camera.main must exist; the ray is cast 1000 units and only BoardSpace-tagged hits
		// react.
		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );

		RaycastHit hit;
		if ( Physics.Raycast( ray, out hit, 1000 ) )
		{
			
			// Check only objects that can be clicked
			if ( hit.collider.gameObject.tag.Equals( "BoardSpace" ) )
			{
				if ( Input.GetButtonDown("Fire1") )
				{
                    //Click
				}

				if ( Input.GetButtonDown("Fire2") )
				{
                    //Right-Click

				}
			}	

			
		}
		
		
	}
}
