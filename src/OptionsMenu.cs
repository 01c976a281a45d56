/*
 * A pause-style options menu that sits on its own button object: tapping it or pressing Escape
 * hides that button, fades in a vignette and slides in a title plus four option cards, each of
 * which reports back through ButtonTappedWithParameter. While the menu is open, every object
 * tagged Instructions, InGameUI or MenuUI (other than this one) is deactivated, and chess piece
 * selection in the Scenario is blocked. About moveTime seconds after opening, a hint text with a
 * drop shadow appears. Closing animates everything out, and Update restores the hidden objects and
 * the button only after the vignette object has been destroyed.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour {
    public GameObject DialogText;
	public GameObject OptionsVignette;
	public GameObject OptionItem;
	public GameObject TextTitle;
	
	/// <summary>
	/// Created in OnTap and kept so CloseMenu can send each card off stage.
	/// </summary>
	private AnimatedMenuItem _optionRestart;
	private AnimatedMenuItem _optionQuit;
	private AnimatedMenuItem _optionReturn;
	private AnimatedMenuItem _optionExit;
	
	private AnimatedMenuItem _textTitle;

    /// <summary>
    /// Objects deactivated in OnTap, stored so Update can reactivate exactly the same set after
    /// closing.
    /// </summary>
    private GameObject[] activeInstructions;
    private GameObject[] inGameUIObjects;
    private GameObject[] menuUIObjects;

    /// <summary>
    /// isMenuOpen stays true until the close animation finishes, so Escape pressed while closing
    /// goes to CloseMenu, where isClosing makes it a no-op.
    /// </summary>
    private bool isMenuOpen = false;
    private bool isClosing = false;

    private bool isHintTextVisible = false;

    private float moveTime = 0.5f;

    /// <summary>
    /// Counts time since opening and is reset in OnTap; the hint appears once it reaches moveTime.
    /// </summary>
    private float waitTimer = 0.0f;

	private GameObject _hintText;
	private GameObject _hintShadow;
	
	private OptionsVignette _vignette;
	
	void Awake()
	{
        // Places the button's lower-left corner near the upper right of the screen, e.g. at
        // 1280x720: xPos = (1280 + 800) * 0.5 = 1040, yPos = 600 + 60 = 660, then each is shifted
        // back by half the local scale.
        float xPos = ( Screen.width + 800.0f ) * 0.5f;
		float yPos = 600.0f + ( Screen.height - 600.0f ) * 0.5f;
		transform.position = new Vector3( xPos - transform.localScale.x * 0.5f, yPos - transform.localScale.y * 0.5f, transform.position.z );
	}
	
    private Scenario scenario;
	void Start()
	{
		scenario = GameObject.Find ( "Scenario" ).GetComponent< Scenario >();
	}
	
    /// <summary>
    /// Does nothing if the menu is already open, so repeated taps or Escape presses never create a
    /// second set of cards.
    /// </summary>
    void OnTap()
    {
        if (!isMenuOpen)
        {
            isMenuOpen = true;
            // Hides and disables the button itself so it cannot be tapped again while the menu
            // covers it.
            renderer.enabled = false;
            collider.enabled = false;

            _vignette = ((GameObject)Instantiate(OptionsVignette)).GetComponent<OptionsVignette>();
            scenario.SetBlockChessPieceSelection(true);

            _textTitle = ((GameObject)Instantiate(TextTitle)).GetComponent<AnimatedMenuItem>();
            _textTitle.GetComponent<TextTitle>().SetText("Options");
            _textTitle.EnterStage(moveTime);

            _optionRestart = ((GameObject)Instantiate(OptionItem)).GetComponent<AnimatedMenuItem>();
            _optionRestart.GetComponent<TextCard>().SetText("Restart Scenario");
            _optionRestart.SetOnStagePosition(new Vector3(400.0f, 400.0f, OptionItem.transform.position.z));
            _optionRestart.GetComponent<ButtonGeneric>().SetParentObject(gameObject);
            _optionRestart.GetComponent<ButtonGeneric>().SetParameter("Restart");
            _optionRestart.GetComponent<ButtonGeneric>().SetStatic(true);
            _optionRestart.EnterStage(moveTime);

            _optionExit = ((GameObject)Instantiate(OptionItem)).GetComponent<AnimatedMenuItem>();
            _optionExit.GetComponent<TextCard>().SetText("Exit Scenario");
            _optionExit.SetOnStagePosition(new Vector3(400.0f, 325.0f, OptionItem.transform.position.z));
            _optionExit.GetComponent<ButtonGeneric>().SetParentObject(gameObject);
            _optionExit.GetComponent<ButtonGeneric>().SetParameter("Exit");
            _optionExit.GetComponent<ButtonGeneric>().SetStatic(true);
            _optionExit.EnterStage(moveTime);

            _optionReturn = ((GameObject)Instantiate(OptionItem)).GetComponent<AnimatedMenuItem>();
            _optionReturn.GetComponent<TextCard>().SetText("Return to Game");
            _optionReturn.SetOnStagePosition(new Vector3(400.0f, 250.0f, OptionItem.transform.position.z));
            _optionReturn.GetComponent<ButtonGeneric>().SetParentObject(gameObject);
            _optionReturn.GetComponent<ButtonGeneric>().SetParameter("Return");
            _optionReturn.GetComponent<ButtonGeneric>().SetStatic(true);
            _optionReturn.EnterStage(moveTime);

            _optionQuit = ((GameObject)Instantiate(OptionItem)).GetComponent<AnimatedMenuItem>();
            _optionQuit.GetComponent<TextCard>().SetText("Quit Chess Heroes");
            _optionQuit.SetOnStagePosition(new Vector3(400.0f, 50.0f, OptionItem.transform.position.z));
            _optionQuit.GetComponent<ButtonGeneric>().SetParentObject(gameObject);
            _optionQuit.GetComponent<ButtonGeneric>().SetParameter("Quit");
            _optionQuit.GetComponent<ButtonGeneric>().SetStatic(true);
            _optionQuit.EnterStage(moveTime);

            waitTimer = 0.0f;

            activeInstructions = GameObject.FindGameObjectsWithTag("Instructions");
            foreach (GameObject go in activeInstructions)
            {
                go.SetActive(false);
            }

            inGameUIObjects = GameObject.FindGameObjectsWithTag("InGameUI");
            foreach (GameObject go in inGameUIObjects)
            {
                go.SetActive(false);
            }

            menuUIObjects = GameObject.FindGameObjectsWithTag("MenuUI");
            foreach (GameObject go in menuUIObjects)
            {
                // Skips this object so its Update keeps running and can close the menu.
                if (!go.Equals(gameObject))
                {
                    go.SetActive(false);
                }
            }
        }
    }
    
	void Update()
	{
        // finish closing once the vignette has faded out
        if (isClosing && _vignette == null)
        {
            isClosing = false;
            isMenuOpen = false;

            renderer.enabled = true;
            collider.enabled = true;
            scenario.SetBlockChessPieceSelection(false);

            foreach (GameObject go in activeInstructions)
            {
                go.SetActive(true);
            }

            foreach (GameObject go in inGameUIObjects)
            {
                go.SetActive(true);
            }

            // This reactivates every MenuUI object, including this one, which was never
            // deactivated.
            foreach (GameObject go in menuUIObjects)
            {
                go.SetActive(true);
            }
        }

        // show the hint text once the menu has finished moving in
        if (isMenuOpen && !isHintTextVisible && !isClosing)
        {
            waitTimer += Time.deltaTime;
            if (waitTimer >= moveTime)
            {
                _hintText = (GameObject)Instantiate(DialogText, new Vector3(400.0f, 150.0f, DialogText.transform.position.z), DialogText.transform.rotation);
                _hintText.GetComponent<TextMesh>().text = "Hold CTRL or the Right Mouse Button to rotate camera";
                _hintText.transform.localScale *= 0.75f;

                // The shadow copy is offset 2 units left and down and 1 unit further back in z,
                // and its text is wrapped in a rich-text black color tag.
                _hintShadow = (GameObject)Instantiate(DialogText, new Vector3(398.0f, 148.0f, DialogText.transform.position.z + 1.0f), DialogText.transform.rotation);
                _hintShadow.GetComponent<TextMesh>().text = "<color=black>Hold CTRL or the Right Mouse Button to rotate camera</color>";
                _hintShadow.transform.localScale *= 0.75f;

                isHintTextVisible = true;
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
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

    /// <summary>
    /// The strings handled here are the ones given to each card's ButtonGeneric through
    /// SetParameter in OnTap; any other string is only logged.
    /// </summary>
    public void ButtonTappedWithParameter(string parameter)
    {
        switch (parameter)
        {
            case "Exit":
                Application.LoadLevel(Profile.Instance.GetMenuForCurrentLevel());
                break;
            case "Quit":
                Application.Quit();
                break;
            case "Restart":
				Profile.Instance.RestartLevel();
                break;
            case "Return":
                CloseMenu();
                break;
            default:
                Debug.Log("Did not recognize parameter " + parameter);
                break;
        }
    }

    private void CloseMenu()
    {
        if (!isClosing)
        {
            isClosing = true;

            // The title leaves over 0.75 seconds, while the cards and vignette use moveTime.
            _textTitle.ExitStage(0.75f);
            _optionQuit.ExitStage(moveTime);
            _optionReturn.ExitStage(moveTime);
            _optionExit.ExitStage(moveTime);
            _optionRestart.ExitStage(moveTime);
            _vignette.FadeOut(moveTime);

            // The hint is destroyed at once rather than animated, and the flag is cleared so the
            // next opening can create it again.
            Destroy(_hintText);
            Destroy(_hintShadow);

            isHintTextVisible = false;
        }
    }
}
