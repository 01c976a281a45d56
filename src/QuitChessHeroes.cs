/*
 * Quit button that opens a confirmation overlay: a vignette, a title and two option buttons
 * animate in, while the button and every active object tagged MissionUI are hidden. Escape toggles
 * the overlay, and it closes by itself after ten seconds; a hint line appears 0.75 seconds after
 * opening. Closing has two phases: CloseMenu starts the exit animations, and Update restores the
 * hidden objects once the vignette is gone.
 */
using UnityEngine;

public class QuitChessHeroes : MonoBehaviour
{
	
	
	public GameObject DialogText;
	public GameObject OptionsVignette;
	public GameObject OptionItem;
	public GameObject TextTitle;
	
	private AnimatedMenuItem _optionCancel;
	private AnimatedMenuItem _optionConfirm;
	private AnimatedMenuItem _textTitle;
	
	private float moveTime = 0.5f;
	
	private bool isMenuOpen;
	private bool isClosing;
	private bool isHintTextVisible;
	private float hintTextWaitDelay;
	private float hintTextWaitTimer;

	private float autoCloseWaitDelay;
	private float autoCloseWaitTimer;
	
	private GameObject _hintText;
	private GameObject _hintShadow;
	private GameObject[] activeButtons;
	private OptionsVignette _vignette;
	private string hintText;

#region MonoBehaviour

	void Awake()
	{
		// On a 1024×768 screen xPos is 912 and yPos 684, and the button sits half its scale in
		// from that corner.
		float xPos = (Screen.width + 800) * 0.5f;
		float yPos = 600f + (Screen.height - 600) * 0.5f;
		transform.position = new Vector3(xPos - transform.localScale.x * 0.5f, yPos - transform.localScale.y * 0.5f, transform.position.z);
		
		hintText = "Progress is saved after each scenario is completed.";
		autoCloseWaitDelay = 10f;
		hintTextWaitDelay = 0.75f;
		autoCloseWaitTimer = autoCloseWaitDelay;
	}

	void OnTap()
	{
		if(!isMenuOpen)
		{
			isMenuOpen = true;
			this.renderer.enabled = false;
			this.collider.enabled = false;
			
			_vignette = ((GameObject)Instantiate(OptionsVignette)).GetComponent<OptionsVignette>();
			
			_textTitle = ((GameObject)Instantiate(TextTitle, new Vector3(400f, 450f, -10f), this.TextTitle.transform.rotation)).GetComponent<AnimatedMenuItem>();
			_textTitle.GetComponent<TextTitle>().SetText("Quit Chess Heroes?");
			_textTitle.EnterStage(moveTime * 1.25f);
			
			_optionConfirm = ((GameObject)Instantiate(OptionItem)).GetComponent<AnimatedMenuItem>();
			_optionConfirm.GetComponent<TextCard>().SetText("Yes, exit the game");
			_optionConfirm.SetOnStagePosition(new Vector3(400f, 325f, OptionItem.transform.position.z));
			_optionConfirm.GetComponent<ButtonGeneric>().SetParentObject(this.gameObject);
			_optionConfirm.GetComponent<ButtonGeneric>().SetParameter("Confirm");
			_optionConfirm.GetComponent<ButtonGeneric>().SetStatic(true);
			_optionConfirm.EnterStage(moveTime);
			
			_optionCancel = ((GameObject)Instantiate(OptionItem)).GetComponent<AnimatedMenuItem>();
			_optionCancel.GetComponent<TextCard>().SetText("No, return to the game");
			_optionCancel.SetOnStagePosition(new Vector3(400f, 250f, OptionItem.transform.position.z));
			_optionCancel.GetComponent<ButtonGeneric>().SetParentObject(this.gameObject);
			_optionCancel.GetComponent<ButtonGeneric>().SetParameter("Cancel");
			_optionCancel.GetComponent<ButtonGeneric>().SetStatic(true);
			_optionCancel.EnterStage(moveTime);
			
			hintTextWaitTimer = 0f;
			
			// Only tagged objects active at this moment are found, and this same array is
			// reactivated on close.
			activeButtons = GameObject.FindGameObjectsWithTag("MissionUI");
			foreach(GameObject button in activeButtons)
			{
				button.SetActive(false);
			}
		}
	}
	
	void Update()
	{
		// Unity's null check is true once the vignette has been destroyed, which marks the close
		// as finished.
		if(isClosing && _vignette == null)
		{
			isClosing = false;
			isMenuOpen = false;
			renderer.enabled = true;
			collider.enabled = true;
			
			foreach(GameObject button in activeButtons)
			{
				button.SetActive(true);
			}
		}
		
		if(isMenuOpen && !isClosing)
		{
			autoCloseWaitTimer -= Time.deltaTime;
			// The countdown runs from opening and is refilled to ten seconds in CloseMenu.
			if(autoCloseWaitTimer < 0f)
			{
				CloseMenu();
			}
			else if(!isHintTextVisible)
			{
				hintTextWaitTimer += Time.deltaTime;
				if(hintTextWaitTimer >= hintTextWaitDelay)
				{
					_hintText = (GameObject)Instantiate(DialogText, new Vector3(400f, 150f, -10f), DialogText.transform.rotation);
					_hintText.GetComponent<TextMesh>().text = hintText;
					_hintText.transform.localScale *= 0.75f;
					// A black copy offset two units left and down gives the hint a shadow.
					_hintShadow = (GameObject)Instantiate(DialogText, new Vector3(398f, 148f, -9f), DialogText.transform.rotation);
					_hintShadow.GetComponent<TextMesh>().text = "<color=black>" + hintText + "</color>";
					_hintShadow.transform.localScale *= 0.75f;
					isHintTextVisible = true;
				}
			}
		}
		
		// Escape opens the overlay when closed; while it is already closing, CloseMenu's guard
		// ignores it.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(isMenuOpen)
			{
				CloseMenu();
			}
			else
			{
				OnTap();
			}
		}
	}

#endregion

	public void ButtonTappedWithParameter(string parameter)
	{
		switch(parameter)
		{
		case "Cancel":
			CloseMenu();
			break;
		case "Confirm":
			Application.Quit();
			break;
		default:
			Debug.Log ("Did not recognize parameter " + parameter);
			break;
		}
	}
	
	/// <summary>
	/// Guarded by isClosing, so repeated calls during the exit animation do nothing.
	/// </summary>
	private void CloseMenu()
	{
		if(!isClosing)
		{
			isClosing = true;
			_textTitle.ExitStage(moveTime * 1.25f);
			_optionCancel.ExitStage(moveTime);
			_optionConfirm.ExitStage(moveTime);
			_vignette.FadeOut(moveTime);
			Destroy(_hintText);
			Destroy(_hintShadow);
			isHintTextVisible = false;
			autoCloseWaitTimer = autoCloseWaitDelay;
		}
	}
}
