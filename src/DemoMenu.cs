/*
 * Runs the title screen and its act-selection menu as two states switched by showingMenu. Start
 * picks one of them from a profile flag. LoadTitle and LoadMenu may first run a three-second fade,
 * which Update waits out before calling ForceLoadTitle or ForceLoadMenu to build the screen. A
 * shared idle timer sends the title to the intro, and the menu back to the title, after 30
 * seconds. Buttons spawned here get this object as parent, and ButtonTappedWithParameter matches
 * the parameters set on them.
 */
using UnityEngine;

[AddComponentMenu("Game specific/Menus/Demo Menu")]
public class DemoMenu : MonoBehaviour
{
	private bool isAct2Enabled;
	private bool isAct3Enabled;
	private bool showingMenu = false;
	private bool showingTitleOptions = false;
	/// <summary>
	/// True while the fade started by LoadTitle or LoadMenu runs; Update holds off building the
	/// screen until it ends.
	/// </summary>
	private bool waitingForSlowReveal = false;
	
	private float buttonY;
	/// <summary>
	/// Idle countdown shared by both states, refilled with timeUntilIntroPlays on the title and
	/// timeUntilMenuReturnsToTitle on the menu.
	/// </summary>
	private float timer;
	private float slowRevealTimer;
	private float timeUntilIntroPlays = 30f;
	private float timeUntilMenuReturnsToTitle = 30f;
	
	public GameObject ButtonGeneric;
	public GameObject ButtonBack;
	public GameObject TitleCopyright;
	public GameObject TitleStart;
	public GameObject SubtitleObject;
	public GameObject QuitChessHeroesMenu;
	public GameObject DialogNewGame;

	private GameObject Act1;
	private GameObject Act2;
	private GameObject Act3;
	private GameObject buttonBack;
	private GameObject buttonContinue;
	private GameObject buttonNewGame;
	private GameObject buttonUnlockAll;
	private GameObject titleCopyright;
	private GameObject titleStart;
	private GameObject LoadIntro;
	private GameObject LoadAbilities;
	private GameObject LoadSpells;
	private GameObject _subtitle;
	
	private TitleSkyRibbon titleSkyRibbon;
	
#region MonoBehaviour

	void Awake()
	{
		Act1 = GameObject.Find ("Act 1");
		Act2 = GameObject.Find ("Act 2");
		Act3 = GameObject.Find ("Act 3");
		titleSkyRibbon = GameObject.Find ("Game Logo").GetComponent<TitleSkyRibbon>();
		LoadIntro = GameObject.Find ("Load Intro");
		LoadAbilities = GameObject.Find ("Load Abilities");
		LoadSpells = GameObject.Find ("Load Spells");
		Screen.showCursor = true;
		
		// Both divisions are on ints, so results truncate; for a 768-pixel-high screen this gives
		// -84 + 192 = 108.
		float letterBoxHeight = (Screen.height - 600) / -2;
		buttonY = letterBoxHeight + Screen.height / 4;
		Profile.Instance.StartMetrics ();
	}
	
	void Start ()
	{
		// The flag is cleared on use, so only this one load of the scene opens straight onto the
		// menu.
		if(Profile.Instance.titleLoadsMenu)
		{
			Debug.Log ("Load into menu");
			Profile.Instance.titleLoadsMenu = false;
			LoadMenu();
		}
		else
		{
			LoadTitle();
		}
	}
	
	void Update()
	{
		timer -= Time.deltaTime;
		// On the menu, expiry returns to the title, which refills the timer; on the title it hands
		// off to the profile's intro loader.
		if(timer <= 0f)
		{
			if(showingMenu)
			{
				ForceLoadTitle();
			}
			else
			{
				Profile.Instance.LoadIntro(false);
			}
		}
		
		if(waitingForSlowReveal)
		{
			slowRevealTimer -= Time.deltaTime;
			if(slowRevealTimer <= 0f || Input.GetMouseButtonDown(0))
			{
				// A click removes the intro music. Either way, the screen is built only when no
				// "Intro Music" object is found; otherwise the check repeats on later frames while
				// the timer stays at or below zero.
				if(Input.GetMouseButtonDown (0) && GameObject.Find("Intro Music"))
				{
					Destroy (GameObject.Find("Intro Music"));
				}
				
				if(!GameObject.Find("Intro Music"))
				{
					waitingForSlowReveal = false;
					
					if(showingMenu)
					{
						ForceLoadMenu();
					}
					else
					{
						ForceLoadTitle(0f);
					}
				}
			}
		}
	}
#endregion
	
	public void LoadTitle()
	{
		showingMenu = false;
		timer = timeUntilIntroPlays;
		
		this.titleSkyRibbon.MoveToTitlePosition(0f);
		
		// The slow-reveal flag is consumed here, and Update finishes the load after the white
		// fade.
		if(Profile.Instance.titleSlowReveal)
		{
			Profile.Instance.titleSlowReveal = false;
			slowRevealTimer = 3f;
			GameObject.Find ("FadeWhite").GetComponent<UnlitFader>().FadeOut(slowRevealTimer);
			waitingForSlowReveal = true;
		}
		else
		{
			ForceLoadTitle(0f);
		}
	}
	
	public void ForceLoadTitle(float timeForLogoToGetIntoPlace = 1f)
	{
		MusicManager.Instance.Play(MusicTrack.Title);
		showingTitleOptions = false;
		showingMenu = false;
		
		timer = timeUntilIntroPlays;
		
		titleSkyRibbon.MoveToTitlePosition(timeForLogoToGetIntoPlace);
		
		titleCopyright = (GameObject)Instantiate(TitleCopyright);
		titleStart = (GameObject)Instantiate(TitleStart, new Vector3(400f, buttonY, -2f), this.TitleStart.transform.rotation);
		LoadIntro.SetActive(false);
		LoadAbilities.SetActive(false);
		LoadSpells.SetActive(false);
		Act1.SetActive(false);
		Act2.SetActive(false);
		Act3.SetActive(false);
		LoadAbilities.SetActive(false);
		LoadSpells.SetActive(false);
		
		if(SubtitleObject)
		{
			_subtitle = (GameObject)Instantiate(SubtitleObject, new Vector3(600f, 230f, -4f), SubtitleObject.transform.rotation);
		}
		
		// The back button exists only after ForceLoadMenu, so returning to the title removes it.
		if(buttonBack)
		{
			Destroy(buttonBack);
		}
	}
	
	public void ShowTitleOptions()
	{
		// Guarded so repeated taps don't spawn duplicate buttons; ForceLoadTitle clears the flag.
		if(!showingTitleOptions)
		{
			showingTitleOptions = true;
			AudioUI.Instance.Play(AudioEffectName.Select, AudioEffectName.Sweep);
			timer = timeUntilIntroPlays;
			titleStart.GetComponent<AnimatedMenuItem>().ExitStage();
			// Buttons sit at x 150, 400 and 650 with y staggered around buttonY; with buttonY 108
			// that is 88, 128 and 88.
			buttonNewGame = (GameObject)Instantiate(ButtonGeneric, new Vector3(150f, buttonY - 20f, -5f), this.ButtonGeneric.transform.rotation);
			buttonNewGame.GetComponent<ButtonGeneric>().SetText ("New Game");
			buttonNewGame.GetComponent<ButtonGeneric>().SetParameter ("New Game");
			buttonNewGame.GetComponent<ButtonGeneric>().SetParentObject (this.gameObject);
			buttonNewGame.GetComponent<ButtonGeneric>().DisableKeyPress();
			
			if(Profile.Instance.ProfileExists())
			{
				buttonContinue = (GameObject)Instantiate(ButtonGeneric, new Vector3(400f, buttonY + 20f, -5f), this.ButtonGeneric.transform.rotation);
				buttonContinue.GetComponent<ButtonGeneric>().SetText ("Continue");
				buttonContinue.GetComponent<ButtonGeneric>().SetParameter ("Continue");
				buttonContinue.GetComponent<ButtonGeneric>().SetParentObject (this.gameObject);
				buttonContinue.GetComponent<ButtonGeneric>().DisableKeyPress();
			}
			
			buttonUnlockAll = (GameObject)Instantiate(ButtonGeneric, new Vector3(650f, buttonY - 20f, -5f), this.ButtonGeneric.transform.rotation);
			buttonUnlockAll.GetComponent<ButtonGeneric>().SetText ("Unlock All");
			buttonUnlockAll.GetComponent<ButtonGeneric>().SetParameter ("Unlock All");
			buttonUnlockAll.GetComponent<ButtonGeneric>().SetParentObject (this.gameObject);
			buttonUnlockAll.GetComponent<ButtonGeneric>().DisableKeyPress();
		}
	}
	
	public void LoadMenu()
	{
		
		if(_subtitle) Destroy (_subtitle);
		
		showingMenu = true;
		timer = timeUntilMenuReturnsToTitle;
		
		// Same reveal as LoadTitle, but through the TransitionObjects fade, with the logo first
		// snapped to its title position.
		if(Profile.Instance.titleSlowReveal)
		{
			titleSkyRibbon.MoveToTitlePosition (0f);
			Profile.Instance.titleSlowReveal = false;
			slowRevealTimer = 3f;
			GameObject.Find ("TransitionObjects").GetComponent<TransitionObjects>().LoadTransition(TransitionType.FadeWhite, false, slowRevealTimer);			
			waitingForSlowReveal = true;
		}
		else
		{
			ForceLoadMenu();
		}
	}
	
	public void ForceLoadMenu()
	{
		MusicManager.Instance.Play(MusicTrack.Title);
		if(_subtitle) Destroy (_subtitle);
		
		// Act 2 shows once the first Harbor scenario is unlocked, act 3 once the first Granary one
		// is; ExitMenu reads the same flags.
		isAct2Enabled = !(Profile.Instance.IsScenarioLocked(SceneName.Harbor, 1));
		isAct3Enabled = !(Profile.Instance.IsScenarioLocked(SceneName.Granary, 1));
		
		// Title option buttons, if spawned, animate off stage rather than being destroyed here.
		if(buttonNewGame) buttonNewGame.GetComponent<AnimatedMenuItem>().ExitStage();
		if(buttonContinue) buttonContinue.GetComponent<AnimatedMenuItem>().ExitStage ();
		if(buttonUnlockAll) buttonUnlockAll.GetComponent<AnimatedMenuItem>().ExitStage ();
		timer = timeUntilMenuReturnsToTitle;
		float stageTime = 1f;
		titleSkyRibbon.MoveToMenuPosition(stageTime);
		if(titleCopyright) GameObject.Destroy (titleCopyright);
		if(titleStart) GameObject.Destroy (titleStart);
		
		LoadIntro.SetActive(true);
		LoadIntro.GetComponent<AnimatedMenuItem>().EnterStage(stageTime);
		
		// Abilities and Spells are activated in any case but enter the stage only once the
		// matching About tutorial is completed.
		LoadAbilities.SetActive(true);
		LoadSpells.SetActive(true);
		
		Act1.SetActive(true);
		// With act 2 shown, act 1 is given the on-stage position (136, 100, 0) before it enters.
		if(isAct2Enabled)
		{
			Act1.GetComponent<AnimatedMenuItem>().SetOnStagePosition(new Vector3(136f, 100f, 0f));
			Act1.GetComponent<AnimatedMenuItem>().EnterStage(stageTime);
		}
		else
		{
			Act1.GetComponent<AnimatedMenuItem>().EnterStage(stageTime);
		}
		
		Act2.SetActive(isAct2Enabled);
		if(isAct2Enabled)
			Act2.GetComponent<AnimatedMenuItem>().EnterStage(stageTime);

		Act3.SetActive(isAct3Enabled);
		if(isAct3Enabled)
			Act3.GetComponent<AnimatedMenuItem>().EnterStage(stageTime);
		
		if(Profile.Instance.HasCompletedAboutLevel("AboutAbilities"))
		{
			LoadAbilities.GetComponent<AnimatedMenuItem>().EnterStage();
		}
		
		if(Profile.Instance.HasCompletedAboutLevel("AboutMagic"))
		{
			LoadSpells.GetComponent<AnimatedMenuItem>().EnterStage();
		}
		
		buttonBack = (GameObject)Instantiate(ButtonBack);
		buttonBack.GetComponent<ButtonGeneric>().SetParentObject (this.gameObject);
	}
	
	/// <summary>
	/// Animates the menu away: the logo and intro entry, plus Abilities and Spells when act 2 or
	/// act 3 respectively is shown, are reparented under act 1 so they leave with its exit.
	/// </summary>
	public void ExitMenu()
	{
		if(isAct2Enabled)
		{
			LoadAbilities.transform.parent = Act1.transform;
			Act2.GetComponent<AnimatedMenuItem>().ExitStage ();
		}
		
		if(isAct3Enabled)
		{
			LoadSpells.transform.parent = Act1.transform;
			Act3.GetComponent<AnimatedMenuItem>().ExitStage ();
		}
		this.titleSkyRibbon.transform.parent = Act1.transform;
		LoadIntro.transform.parent = Act1.transform;
		Act1.GetComponent<AnimatedMenuItem>().ExitStage ();
	}
	
	public void ButtonTappedWithParameter(string parameter)
	{
		AudioUI.Instance.Play(AudioEffectName.Select, AudioEffectName.Sweep);
		switch (parameter)
		{
			case "New Game":
				((GameObject)Instantiate(this.DialogNewGame)).GetComponent<DialogGeneric>().OpenMenu();
				break;
			case "Continue":
				LoadMenu();
				break;
			case "Unlock All":
				// The menu opens after the unlock, so its act flags see the new profile state.
				Profile.Instance.UnlockAll();
				LoadMenu();
				break;
			case "Back":
				// Back does nothing unless the menu is showing.
				if(showingMenu)
				{
					ForceLoadTitle(0f);
				}
				break;
		}
	}
}
