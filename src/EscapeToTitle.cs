using UnityEngine;

public class EscapeToTitle : MonoBehaviour
{
	//Opt-out controls
	public GameObject ButtonSkip;
	
	private GameObject buttonSkip;

	void Update ()
	{
		// A second Escape while the skip button exists skips at once; the first one only shows the
		// button.
		if (Input.GetKeyDown (KeyCode.Escape) && buttonSkip)
			ButtonTappedWithParameter ("Skip");
		
		//Bring up advanced button at any time to skip
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetMouseButton (0))
		{
			if (!buttonSkip)
			{
				buttonSkip = (GameObject)Instantiate (ButtonSkip);
				buttonSkip.GetComponent<ButtonGeneric>().SetParentObject (gameObject);
			
				Screen.showCursor = true;
			}
		}
		
		//Hide the cursor and the skip button
		if (Input.GetMouseButton (1))
		{
			// Right mouse hides the cursor and the skip button.
			Screen.showCursor = false;
			
			if (buttonSkip)
				Destroy (buttonSkip);
		}
	}
	
	public void ButtonTappedWithParameter (string parameter)
	{
		if (parameter.Equals ("Skip"))
		{
			//Kill music managers, including the editor-created one that is often left running through this change
			if (GameObject.Find ("Music"))
				Destroy (GameObject.Find ("Music"));
			
			if (GameObject.Find ("Intro Music"))
				Destroy (GameObject.Find ("Intro Music"));
			
			//The fade-in is getting stuck if you press skip. Here's a hack!
			Profile.Instance.titleSlowReveal = false;
			
			// Loads the menu at once, with no fade-out.
			Application.LoadLevel ("DemoMenu");
		}
	}
}
