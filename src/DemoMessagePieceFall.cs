/*
 * Runs a short timed demo as a stage counter advanced in Update. After one second it spawns an OK
 * button and hands it this object through SetParentObject. A tap through ButtonTapped clears the
 * text and knocks targetPiece over. Three seconds later new text appears, and three seconds after
 * that the DemoMenu scene loads.
 */
using UnityEngine;

public class DemoMessagePieceFall : MonoBehaviour {
	
	public GameObject targetPiece;
	
	public GameObject dialogText;
	
	public GameObject ButtonOK;
	private GameObject buttonOK;
	
	int stage = 0;
	
	float delayUntilButton = 1f;
	float delayForSecondMessage = 3f;
	float showSecondMessageTime = 3f;
	
	// Update is called once per frame
	void Update () {
		switch ( stage ) {
		case 0:
			delayUntilButton -= Time.deltaTime;
			if ( delayUntilButton < 0 ) {
				buttonOK = (GameObject)Instantiate (this.ButtonOK, new Vector3 (400f, 230f, -5f), this.ButtonOK.transform.rotation);
				buttonOK.GetComponent <ButtonGeneric>().SetText ("OK");
				buttonOK.GetComponent<ButtonGeneric>().SetParentObject ( this.gameObject );
				stage = 1;
			}
			break;
		case 1:
			// ButtonTapped sends us to stage 2
			break;
		case 2:
			delayForSecondMessage -= Time.deltaTime;
			if ( delayForSecondMessage < 0 ) {
				dialogText.GetComponent <TextMesh>().text = "Yep. Totally going to fix that.";
				stage = 3;
			}
			break;
		case 3:
			showSecondMessageTime -= Time.deltaTime;
			if ( showSecondMessageTime < 0 ) {
				Application.LoadLevel ( "DemoMenu" );
			}
			break;
		}
	}
	
	public void FallOver () {
		targetPiece.rigidbody.AddForce (Vector3.back * 1.8f, ForceMode.Impulse);
	}
	
	public void ButtonTapped () {
		Debug.Log (stage);
		// Taps in any stage other than 1 are ignored, so a second tap cannot apply the force again
		// or destroy the button twice.
		if ( stage == 1 ) {
			dialogText.GetComponent <TextMesh>().text = string.Empty;
			FallOver ();
			Destroy ( buttonOK );
			stage = 2;
		}
	}
}
