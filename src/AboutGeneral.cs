/*
 * Shows a titled sequence of text pages chosen by demoAboutText, one page card and one OK button
 * at a time, and labels the last button Start. Awake picks the title and page texts and brings the
 * TextTitle object on stage. Start records that this text was seen and shows page 0. Each OK tap
 * sends the current pair off and shows the next. After the last tap the title leaves, and once
 * title, page and button objects are all gone, Update marks this level complete in Profile and
 * loads the level Profile names as next.
 */
using UnityEngine;

public class AboutGeneral : MonoBehaviour
{
	public GameObject TextCard;
	public GameObject ButtonOK;
	public GameObject AudioUIObject;
	public DemoAboutText demoAboutText;

	private string[] pageStrings;
	private int currentPage;
	private bool readyForNextLevel;

	private AnimatedMenuItem pageAnimation;
	private AnimatedMenuItem buttonAnimation;

	private TextMesh pageText;

	void Awake () {
		
		// Creates the shared audio object only when none exists yet, so ShowPage can play its
		// sweep sound.
		if (!AudioUI.Instance)
			Instantiate(AudioUIObject);

		string title = string.Empty;

		switch (demoAboutText)
		{
		case DemoAboutText.About1:
			// About1 leaves the title empty, so SetText below receives an empty string.
			pageStrings = new string[1];	
			pageStrings[0] = "Act 1";
			break;
		case DemoAboutText.About2:
			title = "Act 2: Exploration";
			pageStrings = new string[2];	
			pageStrings[0] = "Act One focuses on the kingom capitol,\nbut Act Two takes place in the country.\nVisit a Bandit Forest, a Desert Belltower,\nand more!";
			pageStrings[1] = "In this demo stage, take back control\nof the Harbor, fight the Sea King,\nand seize his deadly cargo!";
			break;
		case DemoAboutText.About3:
			title = "Act 3: Invasion!";
			pageStrings = new string[2];	
			pageStrings[0] = "Return to your kingdom!\nEradicate the enemy!\nFind new power in unexpected places!\nThe Royal Graveyard, a Molten Cave,\nand more await in Act Three!";
			pageStrings[1] = "In this demo stage, you'll confront the\nScarecrow King in the Dead Fields.\nPut an end to his tyranny!";
			break;
		case DemoAboutText.AboutAbilities:
			title = "Special Abilties";
			pageStrings = new string[2];	
			pageStrings[0] = "Each chess piece gets\na special ability in Act 2.";
			pageStrings[1] = "These abilities use Pawns\nas a resource, giving you\ngreat power at a high cost.\n\nLet's see what the Rook can do!";
			break;
		case DemoAboutText.AboutChessHeroes:
			title = "Chess Heroes";
			pageStrings = new string[3];
			pageStrings[0] = "Welcome to Chess Heroes,\na turn-based game of tactics!\nThis demo features locations\nfrom three Acts in the full\nversion.";
			pageStrings[1] = "Along the way, you'll be\nasked to answer simple\nquestions that will help us\nguide development.\n";
			pageStrings[2] = "Thanks for playing, and\nhave fun!";
			break;
		case DemoAboutText.AboutMagic:
			title = "Battle Magic";
			pageStrings = new string[1];
			pageStrings[0] = "In Act Three you unlock Battle Magic.\nIt gains power each time a piece is captured.\n\nLet's see it in action!";
			break;
		case DemoAboutText.Summary1:
			title = "Act 1 Summary";
			pageStrings = new string[1];
			pageStrings[0] = "That was just a sample of Act One!\nEach act has six stages to explore,\nand more than 70 scenarios to play.\n\nNow let's see Act Two!";
			break;
		case DemoAboutText.Summary2:
			title = "Act 2 Summary";
			pageStrings = new string[1];
			pageStrings[0] = "Each stage in Act Two introduces\na new special ability, and its scenarios\nfeature a lot of tactical variety.\n\nNow we can visit Act Three!";
			break;
		case DemoAboutText.Summary3:
			title = "Act 3 Summary";
			pageStrings = new string[1];
			pageStrings[0] = "This concludes the demo.\nThank you for playing!\n\nClick Start to get details on\nthe full game!";
			break;
		}

		GameObject.Find ("TextTitle").GetComponent<TextTitle>().SetText(title);
		GameObject.Find ("TextTitle").GetComponent<AnimatedMenuItem>().EnterStage();
	}
	
	void Start ()
	{
		// Stores 1 under the enum value's name, for example the key "Summary2", as a flag that
		// this text was shown.
		PlayerPrefs.SetInt (demoAboutText.ToString(), 1);
		ShowPage (0);
	}
	
	void Update ()
	{
		if (readyForNextLevel)		// Wait for title to exit...
			if (!GameObject.Find ("TextTitle") )
				if (buttonAnimation == null && pageAnimation == null)
				{
					Profile.Instance.CompletedAboutLevel (Application.loadedLevelName);
					Application.LoadLevel (Profile.Instance.GetNextLevelName(Application.loadedLevelName));
				}
	}
	
	private void ShowPage (int pageNumber)
	{
		GameObject pageObject = (GameObject)Instantiate (TextCard);
		pageObject.GetComponent<TextCard>().SetText (pageStrings[pageNumber]);
		AudioUI.Instance.Play(AudioEffectName.Sweep);
		pageAnimation = pageObject.GetComponent<AnimatedMenuItem>();
		pageAnimation.SetOnStagePosition(new Vector3(400f, 300f, -3f));
		pageAnimation.EnterStage();
		pageAnimation.DestroyAfterExit = true;
		
		GameObject buttonObject;
		// Length drives paging. With three pages, pages 0 and 1 get OK, and page 2 gets the same
		// prefab relabelled Start. A one-page text gets Start at once.
		if (pageNumber < pageStrings.Length - 1)
		{
			buttonObject = (GameObject)Instantiate (ButtonOK);
		}
		else
		{
			buttonObject = (GameObject)Instantiate (ButtonOK);
			buttonObject.GetComponent<ButtonOK>().SetText ("Start");
		}
		buttonObject.transform.parent = transform;
		buttonAnimation = buttonObject.GetComponent<AnimatedMenuItem>();
		buttonAnimation.DestroyAfterExit = true;
		buttonAnimation.EnterStage();
	}
	
	public void ButtonOKTapped ()
	{
		pageAnimation.moveTime *= 0.5f;
		pageAnimation.ExitStage();
		buttonAnimation.ExitStage();
		
		++currentPage;
		// Uses the same bound as ShowPage. With 2 pages, the first tap moves currentPage to 1 and
		// shows it, and the second moves it to 2 and ends the sequence.
		if (currentPage <= pageStrings.Length - 1)
			ShowPage (currentPage);
		else
		{
			// Guarded because the title may already be gone; the level change only waits for it to
			// vanish.
			if (GameObject.Find ("TextTitle"))
			{
				GameObject.Find ("TextTitle").GetComponent<AnimatedMenuItem>().moveTime *= 0.5f;
				GameObject.Find ("TextTitle").GetComponent<AnimatedMenuItem>().ExitStage();
			}
			readyForNextLevel = true;
		}
	}
}
