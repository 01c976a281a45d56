/*
 * A tappable object that opens a confirm/cancel dialog: it hides itself and other UI found by tag,
 * then spawns a vignette, a title and two option buttons that animate in, and shows the dialog
 * text after a short delay. The buttons report back through ButtonTappedWithParameter. Cancel,
 * Escape or a ten-second timeout call CloseMenu, which only starts the exit animations and the
 * fade. Update later restores everything once the vignette reference reads null. Confirm only runs
 * the overridable OnConfirm.
 */
using UnityEngine;

public class DialogGeneric : MonoBehaviour {
	
	public GameObject DialogText;
	public GameObject OptionsVignette;
	public GameObject OptionItem;
	public GameObject TextTitle;

	public string titleString;
	public string dialogString;
	public string confirmString;
	public string cancelString;

	private AnimatedMenuItem _optionCancel;
	private AnimatedMenuItem _optionConfirm;
	private AnimatedMenuItem _textTitle;

	private float moveTime = 0.5f;

	private bool isMenuOpen;
	private bool isClosing;

	private bool isHintTextVisible = false;
	private float hintTextWaitDelay;
	private float hintTextWaitTimer = 0f;

	private float autoCloseWaitDelay;
	private float autoCloseWaitTimer = 0f;

	private GameObject _hintText;
	private GameObject _hintShadow;

	private GameObject[] activeButtons;
	private GameObject[] activeInstructions;
	private GameObject[] inGameUIObjects;
	private GameObject[] menuUIObjects;

	private OptionsVignette _vignette;

	protected virtual void OnConfirm () {}

	void Awake () {
		// For a 1024x768 screen, xPos = (1024 + 800) * 0.5 = 912 and yPos = 600 + 168 * 0.5 = 684.
		// Each coordinate is then reduced by half the object's scale.
		float xPos = (Screen.width + 800) * 0.5f;
		float yPos = 600f + (Screen.height - 600) * 0.5f;
		transform.position = new Vector3(xPos - transform.localScale.x*0.5f, yPos - transform.localScale.y*0.5f, transform.position.z);
		autoCloseWaitDelay = 10f;
		hintTextWaitDelay = 0.75f;
		// The timer starts full so the first opening gets the whole ten seconds. CloseMenu refills
		// it for later openings.
		autoCloseWaitTimer = autoCloseWaitDelay;
	}

	void OnTap () {
		OpenMenu ();
	}

	public void OpenMenu () {
		// isMenuOpen stays true until Update finishes restoring, so tapping again during the exit
		// animation does not spawn a second dialog.
		if(!isMenuOpen) {
			
			isMenuOpen = true;

			if (renderer) {
				renderer.enabled = false;
			}

			if (collider) {
				collider.enabled = false;
			}

			_vignette = ((GameObject)Instantiate(OptionsVignette)).GetComponent<OptionsVignette>();

			_textTitle = ((GameObject)Instantiate (TextTitle, new Vector3(400f, 450f, -10f), TextTitle.transform.rotation)).GetComponent<AnimatedMenuItem>();
			_textTitle.GetComponent<TextTitle>().SetText(titleString);
			_textTitle.EnterStage(moveTime * 1.25f);

			_optionConfirm = ((GameObject)Instantiate (OptionItem)).GetComponent<AnimatedMenuItem>();
			_optionConfirm.GetComponent<TextCard>().SetText(confirmString);
			_optionConfirm.SetOnStagePosition(new Vector3(400f, 325f, OptionItem.transform.position.z));
			_optionConfirm.GetComponent<ButtonGeneric>().SetParentObject(gameObject);
			// These strings must match the cases in ButtonTappedWithParameter.
			_optionConfirm.GetComponent<ButtonGeneric>().SetParameter("Confirm");
			_optionConfirm.GetComponent<ButtonGeneric>().SetStatic(true);
			_optionConfirm.EnterStage(moveTime);

			_optionCancel = ((GameObject)Instantiate (OptionItem)).GetComponent<AnimatedMenuItem>();
			_optionCancel.GetComponent<TextCard>().SetText(cancelString);
			_optionCancel.SetOnStagePosition(new Vector3(400f, 250f, OptionItem.transform.position.z));
			_optionCancel.GetComponent<ButtonGeneric>().SetParentObject(gameObject);
			_optionCancel.GetComponent<ButtonGeneric>().SetParameter("Cancel");
			_optionCancel.GetComponent<ButtonGeneric>().SetStatic(true);
			_optionCancel.EnterStage(moveTime);

			hintTextWaitTimer = 0f;

			// The found objects are kept so Update can reactivate exactly these. Since
			// FindGameObjectsWithTag returns only active objects, anything already hidden stays
			// hidden afterwards.
			activeButtons = GameObject.FindGameObjectsWithTag("MissionUI");
			foreach (GameObject button in activeButtons) {
				button.SetActive(false);
			}

			activeInstructions = GameObject.FindGameObjectsWithTag("Instructions");
			foreach (GameObject inst in activeInstructions) {
				inst.SetActive(false);
			}

			inGameUIObjects = GameObject.FindGameObjectsWithTag("InGameUI");
			foreach (GameObject inGameUIObject in inGameUIObjects) {
				inGameUIObject.SetActive(false);
			}

			menuUIObjects = GameObject.FindGameObjectsWithTag("MenuUI");
			foreach (GameObject menuUIObject in menuUIObjects) {
				// The dialog's own object is skipped so its Update keeps running and can close and
				// restore the menu.
				if (!menuUIObject.Equals(gameObject)) {
					menuUIObject.SetActive(false);
				}
			}
		}
	}

	void Update () {
		// Restoring waits for the vignette to become null, so the hidden UI does not reappear
		// while the exit animations and fade are still playing.
		if (isClosing && _vignette == null) {
			isClosing = false;
			isMenuOpen = false;

			if (renderer) {
				renderer.enabled = true;
			}

			if (collider) {
				collider.enabled = true;
			}

			foreach (GameObject button in activeButtons) {
				button.SetActive(true);
			}

			foreach (GameObject inst in activeInstructions) {
				inst.SetActive(true);
			}

			foreach (GameObject inGameUIObject in inGameUIObjects) {
				inGameUIObject.SetActive(true);
			}

			foreach (GameObject menuUIObject in menuUIObjects) {
				menuUIObject.SetActive(true);
			}
		}

		if (isMenuOpen && !isClosing) {
			autoCloseWaitTimer -= Time.deltaTime;
			// The timer counts down only while open and not closing. Once it goes below zero, the
			// dialog closes itself.
			if (autoCloseWaitTimer < 0) {
				CloseMenu();
			} else {
				// The text appears once per opening. OpenMenu resets hintTextWaitTimer, and
				// CloseMenu clears isHintTextVisible.
				if (!isHintTextVisible) {
					hintTextWaitTimer += Time.deltaTime;
					if (hintTextWaitTimer >= hintTextWaitDelay) {
						CreateDialogText(dialogString, 400f, 150f);
						isHintTextVisible = true;
					}
				}
			}
		}

		// Escape toggles the dialog: it closes it when open and opens it when closed.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (isMenuOpen) {
				CloseMenu();
			} else {
				OnTap();
			}
		}
	}

	private void CreateDialogText (string text, float x, float y) {

		_hintText = (GameObject)Instantiate (DialogText, new Vector3 (x, y, -10f), DialogText.transform.rotation);
		_hintText.GetComponent<TextMesh> ().text = text;
		_hintText.transform.localScale *= 0.75f;

		// The shadow copy is placed two units left and down, one unit apart in z, and wrapped in a
		// black color tag.
		_hintShadow = (GameObject)Instantiate (DialogText, new Vector3 (x - 2f, y - 2f, -9f), DialogText.transform.rotation);
		_hintShadow.GetComponent<TextMesh>().text = "<color=black>" + text + "</color>";
		_hintShadow.transform.localScale *= 0.75f;
	}

	public void ButtonTappedWithParameter (string parameter) {
		switch(parameter) {
		case "Cancel":
			CloseMenu();
			break;
		case "Confirm":
			OnConfirm();
			break;
		// Any other parameter is only logged and ignored.
		default:
			Debug.Log ("Did not recognize parameter " + parameter);
			break;
		}
	}

	protected void CloseMenu () {
		// The guard runs the exit animations and destroys the text only once per opening, even if
		// cancel, Escape and the timeout all fire.
		if (!isClosing) {
			isClosing = true;
			_textTitle.ExitStage(moveTime * 1.25f);
			_optionCancel.ExitStage(moveTime);
			_optionConfirm.ExitStage(moveTime);
			_vignette.FadeOut(moveTime);
			Destroy (_hintText);
			Destroy (_hintShadow);
			isHintTextVisible = false;
			autoCloseWaitTimer = autoCloseWaitDelay;
		}
	}

}
