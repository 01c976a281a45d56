/*
 * Runs a two-page intro dialog. Awake fills the page texts, Start shows the first page, and each
 * OK tap sends the current page and button off stage and spawns the next pair. After the last tap
 * the TitleBanner object is sent off too. Update then loads LoadsLevel once that banner is gone
 * and the page and button objects have been destroyed after their exit animations.
 */
using UnityEngine;

public class AboutAbilities : MonoBehaviour
{
	public GameObject DialogPageObject;
	public GameObject ButtonOK;
	public GameObject ButtonStart;
	public string LoadsLevel;

	private string[] pageStrings;
	private int currentPage;
	/// <summary>
	/// Must match the number of strings Awake assigns, because ShowPage uses it to choose the Start
	/// button for the last page.
	/// </summary>
	private int pageCount = 2;
	private bool readyForNextLevel;

	private AnimatedMenuItem pageAnimation;
	private AnimatedMenuItem buttonAnimation;

	private TextMesh pageText;

	void Awake () {		
		pageStrings = new string[pageCount];
		pageStrings[0] = "<color=black>As the King wanders his\nkingdom, searching for\nthe source of corruption,\nhis troops earn special\nabilities that can turn \nthe tide of battle.</color>";
		pageStrings[1] = "<color=black>Let's unlock an ability\nnow, and learn how to\nuse it for the next\nscenario!</color>";
	}
	
	void Start ()
	{
		ShowPage (0);
	}
	
	void Update ()
	{
		if (readyForNextLevel)		// Wait for scenario title banner to exit...
			if (!GameObject.Find ("TitleBanner") )
				if (buttonAnimation == null && pageAnimation == null)
					Application.LoadLevel(LoadsLevel);
	}
	
	private void ShowPage (int pageNumber)
	{
		GameObject pageObject = (GameObject)Instantiate (DialogPageObject);
		pageObject.GetComponentInChildren<TextMesh>().text = pageStrings[pageNumber];
		pageAnimation = pageObject.GetComponent<AnimatedMenuItem>();
		pageAnimation.DestroyAfterExit = true;
		
		GameObject buttonObject;
		if (pageNumber < pageCount - 1)
			buttonObject = (GameObject)Instantiate (ButtonOK);
		else
		{
			buttonObject = (GameObject)Instantiate (ButtonStart);
		}
		buttonObject.transform.parent = transform;
		buttonAnimation = buttonObject.GetComponent<AnimatedMenuItem>();
		buttonAnimation.DestroyAfterExit = true;
	}
	
	public void ButtonOKTapped ()
	{
		pageAnimation.moveTime *= 0.5f;
		pageAnimation.ExitStage();
		buttonAnimation.ExitStage();
		
		++currentPage;
		if (currentPage <= pageCount - 1)
			ShowPage (currentPage);
		else
		{
			GameObject.Find ("TitleBanner").GetComponent<AnimatedMenuItem>().moveTime *= 0.5f;
			GameObject.Find ("TitleBanner").GetComponent<AnimatedMenuItem>().ExitStage();
			readyForNextLevel = true;
		}
	}
}
