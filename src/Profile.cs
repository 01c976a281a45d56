using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////////////////
// Profile

public class Profile : MonoBehaviour {
	/// <summary>
	/// Backing field for Instance, which fills it on first access.
	/// </summary>
	private static Profile instance;
	/// <summary>
	/// Chooses the demo level table and which scenario the country and invasion zones unlock first.
	/// </summary>
	private bool isDemo = true;
	private bool isDebugMode = true;
	/// <summary>
	/// Number of scenario keys written for each non-zone scene: with 4, Castle gets "Castle1" to
	/// "Castle4".
	/// </summary>
	private int levelsPerScene = 4;

	/// <summary>
	/// Set by the load helpers right before a level change; because the object persists, the loaded
	/// scene sees the new values.
	/// </summary>
	public bool titleLoadsMenu;
	public bool titleSlowReveal;
	/// <summary>
	/// One-shot flag: when set, finishing the rook or enrage tutorial returns to that act's menu
	/// and clears the flag.
	/// </summary>
	public bool tutorialReturnsToSceneMenu;

	/// <summary>
	/// Toggled by C in the debug overlay.
	/// </summary>
	public bool __cursorTargetVisible;

	/// <summary>
	/// Each remote flag stays false until its coroutine finishes, then becomes true only if the
	/// request returned no error.
	/// </summary>
	public bool __indiegogoActive;
	public bool __kickstarterActive;
	public bool __storeActive;

	/// <summary>
	/// PlayerPrefs key for the intro: ResetData writes 0, and the "Title" route skips the intro
	/// only when it reads 1.
	/// </summary>
	private static string INTRO_CINEMATIC = "IntroCinematic";

	/// <summary>
	/// Stays false until the first quit has been cancelled, so a second quit is let through.
	/// </summary>
	private bool allowExitApplication;
	private bool debugOptionsVisible;
	private bool profileOptionsVisible;
	private bool isExitingApplication;

	/// <summary>
	/// Lazily builds a GameObject with this component and marks it to survive scene loads. It
	/// starts the three remote checks once, by method name, so renaming those coroutines silently
	/// breaks them.
	/// </summary>
	public static Profile Instance {
		get {
			if (instance == null) {
				GameObject profile = new GameObject();
				instance = profile.AddComponent<Profile>();
				profile.name = "Profile";
				DontDestroyOnLoad(profile);

				instance.StartCoroutine("IsIndieGogoActive");
				instance.StartCoroutine("IsKickstarterActive");
				instance.StartCoroutine("IsStoreActive");
			}

			return instance;
		}
	}

	public void StartMetrics() {		
		GoogleAnalytics.Instance.Initialize("UA-XXXXXXXX-X", "http://www.game-site.example", "Chess Heroes", "Pre-Alpha Demo");
	}

	public void LogEvent(string category, string action, int value) {
		GoogleAnalytics.Instance.LogEvent(category, action, value);
	}

	public void Load() {		
		Debug.Log("Profile loaded");
	}

	public bool IsDemo() {
		return isDemo;
	}

	public bool IsDebugMode() {
		// Inside the editor this is always true, whatever the field holds.
		if (Application.isEditor) {
			return true;
		}

		return isDebugMode;
	}


	///////////////////////////////////////////////////////////////////////////
	// Debug and Options Menu

	void OnGUI() {
		// Draws a box 200 pixels wide against the right edge; while the profile page is toggled
		// on, it replaces the main page.
		if (debugOptionsVisible) {
			if (profileOptionsVisible) {
				string msg = "(D)ark\n(L)ight\n\n(K)ing\n(E)mpress\n\n(Q)ueen\n(D)uke";
				GUI.Box(new Rect(Screen.width - 200, 0, 200, 140), msg);
			} else {
				string msg = "(W) Win Scenario\n(D) Delete Profile\n(A) Add Magic Energy\n(E) Enrage\n(P) Profile";
				msg += "\n(C) Cursor Target\n(/) Close Menu";

				// The status line is rebuilt every frame from the analytics object's
				// CanSubmitData.
				if (GoogleAnalytics.Instance.CanSubmitData()) {
					msg += "\nAnalytics: Online";
				} else {
					msg += "\nAnalytics: Offline";
				}

				GUI.Box(new Rect(Screen.width - 200, 0, 200, 150), msg);
			}
		}
	}

	public bool AreDebugOptionsVisible() {
		return debugOptionsVisible;
	}

	void Update() {
		if (debugOptionsVisible) {
			// "p" - display profile options
			if (Input.GetKeyDown(KeyCode.P)) {
				// P is checked before the page branch below, so the toggled page already handles
				// other keys pressed in the same frame.
				profileOptionsVisible = !profileOptionsVisible;
			}

			if (profileOptionsVisible) {
				if (Input.GetKeyDown(KeyCode.D)) {
					SetChessSetMaterial(ChessSetMaterial.Dark);
				}

				if (Input.GetKeyDown(KeyCode.L)) {
					SetChessSetMaterial(ChessSetMaterial.Light);
				}

				if (Input.GetKeyDown(KeyCode.K)) {
					SetKingName("King");
				}

				if (Input.GetKeyDown(KeyCode.E)) {
					SetKingName("Empress");
				}

				if (Input.GetKeyDown(KeyCode.Q)) {
					SetQueenName("Queen");
				}

				if (Input.GetKeyDown(KeyCode.D)) {
					SetQueenName("Duke");
				}
			} else {
				// "d" - delete profile
				if (Input.GetKeyDown(KeyCode.D)) {
					// Wipes every key, including "Profile Exists", so ProfileExists is false until
					// ResetData or UnlockAll runs again.
					PlayerPrefs.DeleteAll();
					debugOptionsVisible = false;
					LoadTitle();
				}

				// "a" - Add Magic Energy
				if (Input.GetKeyDown(KeyCode.A)) {
					// Looks for the spawned spell object by its clone name; when it is absent,
					// nothing happens.
					if (GameObject.Find("Spells(Clone)")) {
						GameObject.Find("Spells(Clone)").GetComponent<Spells>().ModifyEnergy(1);
					}
				}

				// "e" - cast Enrage
				if (Input.GetKeyDown(KeyCode.E)) {
					// The overlay is hidden before the cast, whether or not a Scenario object is
					// found.
					debugOptionsVisible = false;
					if (GameObject.Find("Scenario")) {
						GameObject.Find("Scenario").GetComponent<Scenario>().CastSpell(MagicSpell.Enrage);
					}
				}

				// "t" - Close Debug Menu
				if (Input.GetKeyDown(KeyCode.T)) {
					debugOptionsVisible = false;
				}

				// "c" - Toggle cursor targeting
				if (Input.GetKeyDown(KeyCode.C)) {
					__cursorTargetVisible = !__cursorTargetVisible;
					debugOptionsVisible = false;
				}
			}

			// Close Debug Menu
			if (Input.GetKeyDown(KeyCode.Slash)) {
				debugOptionsVisible = false;
			}
		} else {
			// Open debug window using "uio"
			if (Input.GetKey(KeyCode.U) && Input.GetKey(KeyCode.I) && Input.GetKey(KeyCode.O)) {
				debugOptionsVisible = true;
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////
	// Get Profile Data

	public void StartNewGame() {
		// Data is reset first, then the flags are set and the profile editor loads; in the demo
		// table, EditProfile leads on to IntroCinematic.
		Instance.ResetData();
		titleLoadsMenu = true;
		titleSlowReveal = true;
		Application.LoadLevel("EditProfile");
	}

	public void ResetData() {
		Debug.Log("Reset data");

		// Erase previous game data
		PlayerPrefs.DeleteAll();

		// Create the player profile
		PlayerPrefs.SetInt("Profile Exists", 1);

		// Locked by default
		SetAllScenes(SceneStatus.Locked);
		// Title Scene is unlocked by default
		UnlockScene(SceneName.TITLE);
		// The capital also unlocks Castle1. This works only because SetAllScenes has just created
		// the scenario keys; swapping the order leaves Castle1 locked and logs an error.
		UnlockScene(SceneName.CAPITAL);

		PlayerPrefs.SetInt(INTRO_CINEMATIC, 0);

		// A fresh profile starts with the light set.
		SetChessSetMaterial(ChessSetMaterial.Light);
	}

	public bool ProfileExists() {
		return PlayerPrefs.HasKey("Profile Exists");
	}

	public void SetChessSetMaterial(ChessSetMaterial materialName) {
		PlayerPrefs.SetInt("ChessSetMaterial", (int)materialName);
	}

	/// <summary>
	/// Falls back to Light when no material was ever stored.
	/// </summary>
	public ChessSetMaterial GetChessSetMaterial() {
		if (PlayerPrefs.HasKey("ChessSetMaterial")) {
			return (ChessSetMaterial)PlayerPrefs.GetInt("ChessSetMaterial");
		} else {
			Debug.Log ("WARNING: Chess Set Material has not been set, using default");
			return ChessSetMaterial.Light;
		}
	}

	/// <summary>
	/// Unlike ResetData, this keeps existing data and only raises every status, then marks both
	/// about levels as seen.
	/// </summary>
	public void UnlockAll() {
		PlayerPrefs.SetInt("Profile Exists", 1);
		SetAllScenes(SceneStatus.Unlocked);
		CompletedAboutLevel("AboutAbilities");
		CompletedAboutLevel("AboutMagic");
	}

	/// <summary>
	/// Sets every scene key to one status. The four zones use their bare enum name, and every other
	/// scene gets one key per scenario number: "Castle1", "Castle2" and so on.
	/// </summary>
	private void SetAllScenes(SceneStatus sceneStatus) {
		Array sceneValues = Enum.GetValues(typeof(SceneName));
			
		foreach (int id in sceneValues) {
			switch ((SceneName) id) {
			case SceneName.CAPITAL:
			case SceneName.COUNTRY:
			case SceneName.INVASION:
			case SceneName.TITLE:
				PlayerPrefs.SetInt(((SceneName) id).ToString(), (int) sceneStatus);
				break;
			default:
				for (int i = 1; i <= levelsPerScene; i++) {
					PlayerPrefs.SetInt(((SceneName)id).ToString() + i.ToString(), (int)sceneStatus);
				}
				break;
			}
		}

		Array tutorialValues = Enum.GetValues(typeof(TutorialName));
		foreach (int id in tutorialValues) {
			// Tutorial keys carry a "Tutorial" prefix, for example "Tutorial" followed by the enum
			// name.
			PlayerPrefs.SetInt("Tutorial" + ((TutorialName) id).ToString(), (int) sceneStatus);
		}
	}

	/// <summary>
	/// A zone reads its own key. Any other scene is judged by its first scenario, so Harbor reads
	/// "Harbor1". A missing key reads as 0 under PlayerPrefs.GetInt.
	/// </summary>
	public bool IsMapLocked(SceneName sceneName) {
		bool isLocked = true;

		switch (sceneName) {
		case SceneName.CAPITAL: case SceneName.COUNTRY: case SceneName.INVASION: case SceneName.TITLE:
			if (PlayerPrefs.GetInt(sceneName.ToString()) != (int) SceneStatus.Locked) 
				isLocked = false;
			break;
		default:
			if (PlayerPrefs.GetInt(sceneName.ToString()+"1") != (int) SceneStatus.Locked)
				isLocked = false;
			break;
		}

		return isLocked;
	}

	public bool IsScenarioLocked(SceneName sceneName, int id) {
		bool isLocked = true;

		switch (sceneName) {
		case SceneName.CAPITAL: case SceneName.COUNTRY: case SceneName.INVASION: case SceneName.TITLE:
			// For zones the id is ignored and the zone's own lock applies.
			isLocked = IsMapLocked(sceneName);
			break;
		default:
			if (PlayerPrefs.GetInt(sceneName.ToString() + id.ToString()) != (int) SceneStatus.Locked)
				isLocked = false;
			break;
		}

		return isLocked;
	}

	public bool HasCompletedScenario(SceneName sceneName, int id) {
		// Only Completed counts; Unlocked returns false.
		if (PlayerPrefs.GetInt(sceneName.ToString() + id.ToString()) == (int) SceneStatus.Completed)
			return true;
		return false;
	}

	public bool IsTutorialCompleted(TutorialName tutorialName) {
		if (PlayerPrefs.GetInt("Tutorial" + tutorialName.ToString()) != (int) SceneStatus.Completed)
			return false;
		return true;
	}


	///////////////////////////////////////////////////////////////////////////
	// Setting Profile Data

	public void UnlockScene(SceneName sceneName) {
		// Unlocks a zone together with its first scenario. The country and invasion zones pick
		// that scenario by isDemo, TITLE unlocks only itself, and any scenario name is rejected
		// with a log message.
		switch (sceneName) {
		case SceneName.CAPITAL:
			UnlockScene(sceneName, 0);
			UnlockScene(SceneName.Castle, 1);
			break;
		case SceneName.COUNTRY:
			UnlockScene(sceneName, 0);
			if (isDemo) {
				UnlockScene(SceneName.Harbor, 1);
			} else {
				UnlockScene(SceneName.Forest, 1);
			}
			break;
		case SceneName.INVASION:
			UnlockScene(sceneName, 0);
			if (isDemo) {
				UnlockScene(SceneName.Granary, 1);
			} else {
				UnlockScene(SceneName.Graveyard, 1);
			}
			break;
		case SceneName.TITLE:
			UnlockScene(sceneName, 0);
			break;
		default:
			Debug.Log ("ERROR: Profile: " + sceneName.ToString() + " is a scenario and requires an ID");
			break;
		}
	}

	public void UnlockScene(SceneName sceneName, int scenarioID) {
		switch (sceneName) {
		case SceneName.CAPITAL: case SceneName.COUNTRY: case SceneName.INVASION: case SceneName.TITLE:
			// Zone keys are written whether or not they exist.
			PlayerPrefs.SetInt(sceneName.ToString(), (int) SceneStatus.Unlocked);
			Debug.Log ("Unlocked " + sceneName.ToString());
			break;
		default:
			string key = sceneName.ToString() + scenarioID.ToString();
		
			// Scenario keys are only raised if they already exist. With levelsPerScene 4, asking
			// for Castle 5 logs an error, as does any call made before SetAllScenes has run.
			if (PlayerPrefs.HasKey(key)) {
				PlayerPrefs.SetInt(key, (int) SceneStatus.Unlocked);
				Debug.Log ("Unlocked " + key);
			} else {
				Debug.Log ("ERROR: Profile: " + key + " does not exist and can't be unlocked!");
			}
			break;
		}
	}

	public void CompletedScenario(SceneName sceneName, int scenarioID) {
		switch (sceneName) {
		case SceneName.CAPITAL:  case SceneName.COUNTRY: case SceneName.INVASION: case SceneName.TITLE:
			// Zones have no completed state; only scenario keys reach Completed.
			Debug.Log ("ERROR: Profile: " + sceneName.ToString() + " is a zone and can't be completed");
			break;
		default:
			string key = sceneName.ToString() + scenarioID.ToString();
			
			if (PlayerPrefs.HasKey(key)) {
				PlayerPrefs.SetInt(key, (int) SceneStatus.Completed);
				Debug.Log ("Completed " + key);
			} else {
				Debug.Log ("ERROR: Profile: " + key + " does not exist and can't be completed!");
			}
			break;
		}
	}

	public void CompletedTutorial(TutorialName tutorialName) {
		// No existence check here, unlike the scenario setters.
		PlayerPrefs.SetInt("Tutorial" + tutorialName.ToString(), (int) SceneStatus.Completed);
	}


	///////////////////////////////////////////////////////////////////////////
	// Next Level

	public string GetNextLevelName() {
		return GetNextLevelName(Application.loadedLevelName);
	}

	public string GetNextLevelName(string currentLevelName) {
		string loadLevelName = string.Empty;

		if (isDemo) {
			loadLevelName = GetNextLevelNameDemo(currentLevelName);
		} else {
			// Outside the demo this switch holds only a default, so every level leads to "Title".
			switch (currentLevelName) {
			default:
				loadLevelName = "Title";
				break;
			}
		}

		return loadLevelName;
	}

	public string GetNextLevelNameDemo() {
		return GetNextLevelNameDemo(Application.loadedLevelName);
	}

	/// <summary>
	/// Maps the current scene name to the next one. For example, "Castle2" returns "CastleMenu",
	/// while "Castle4" returns "Act1Summary". Some cases also set the title flags or PlayerPrefs
	/// entries as a side effect.
	/// </summary>
	public string GetNextLevelNameDemo(string currentLevelName) {
		string loadLevelName = string.Empty;

		switch (currentLevelName) {
		case "AboutAbilities":
			loadLevelName = "TutorialRook";
			break;
		case "AboutAct2":
			loadLevelName = "HarborMenu";
			break;
		case "AboutAct3":
			loadLevelName = "GranaryMenu";
			break;
		case "AboutChessHeroes":
			PlayerPrefs.SetInt("GotoMenu", 1);
			loadLevelName = "DemoMenu";
			break;
		case "AboutMagic":
			loadLevelName = "TutorialEnrage";
			break;
		case "Act1Summary":
			titleLoadsMenu = true;
			titleSlowReveal = false;
			loadLevelName = "DemoMenu";
			break;
		case "Act2Summary":
			titleLoadsMenu = true;
			titleSlowReveal = false;
			loadLevelName = "DemoMenu";
			break;
		case "Act3Summary":
			loadLevelName = "DemoComplete";
			break;
		case "AboutAct1":
		case "Castle1":
		case "Castle2":
		case "Castle3":
			loadLevelName = "CastleMenu";
			break;
		case "Castle4":
			loadLevelName = "Act1Summary";
			break;
		case "DemoComplete":
			loadLevelName = "DemoMenu";
			break;
		case "EditProfile":
			loadLevelName = "IntroCinematic";
			break;
		case "Granary1":
		case "Granary2":
		case "Granary3":
			loadLevelName = "GranaryMenu";
			break;
		case "Granary4":
			loadLevelName = "Act3Summary";
			break;
		case "Harbor1":
		case "Harbor2":
		case "Harbor3":
			loadLevelName = "HarborMenu";
			break;
		case "Harbor4":
			loadLevelName = "Act2Summary";
			break;
		case "Intro Castle":
		case "IntroCinematic":
			loadLevelName = "DemoMenu";
			break;
		case "Title":
			// After the intro has been marked seen (value 1), Title goes straight to the menu; a
			// fresh profile holds 0 and plays the intro.
			if (PlayerPrefs.GetInt(INTRO_CINEMATIC) == 1) {
				titleLoadsMenu = true;
				titleSlowReveal = false;
				loadLevelName = "DemoMenu";
			} else {
				loadLevelName = "IntroCinematic";
			}
			break;
		case "TutorialEnrage":
			// Finishing the tutorial clears the one-shot flag. Otherwise it goes to the menu if
			// the act's about level was already seen, or else to that about level.
			if (tutorialReturnsToSceneMenu) {
				tutorialReturnsToSceneMenu = false;
				loadLevelName = "GranaryMenu";
			} else if (HasCompletedAboutLevel("AboutAct3")) {
				titleLoadsMenu = true;
				titleSlowReveal = false;
				loadLevelName = "DemoMenu";
			} else {
				loadLevelName = "AboutAct3";
			}
			break;
		case "TutorialKing":
			loadLevelName = "HarborMenu";
			break;
		case "TutorialRook":
			if (tutorialReturnsToSceneMenu) {
				tutorialReturnsToSceneMenu = false;
				loadLevelName = "HarborMenu";
			} else if (HasCompletedAboutLevel("AboutAct2")) {
				titleLoadsMenu = true;
				titleSlowReveal = false;
				loadLevelName = "DemoMenu";
			} else {
				loadLevelName = "AboutAct2";
			}
			break;
		case "TutorialUpgrade":
			loadLevelName = "Granary4";
			break;
		default:
				// Unknown names still yield a usable destination, the menu, and also write the
				// GotoMenu entry.
				Debug.Log ("ERROR: Profile did not recognize level name " + currentLevelName);
				PlayerPrefs.SetInt("GotoMenu", 1);
				loadLevelName = "DemoMenu";
			break;
		}

		return loadLevelName;
	}

	public string GetMenuForCurrentLevel() {
		string menu;

		// Scenario levels map to their act menu; every other scene maps to DemoMenu.
		switch (Application.loadedLevelName) {
		case "Castle1":
		case "Castle2":
		case "Castle3":
		case "Castle4":
			menu = "CastleMenu";
			break;
		case "Granary1":
		case "Granary2":
		case "Granary3":
		case "Granary4":
			menu = "GranaryMenu";
			break;
		case "Harbor1":
		case "Harbor2":
		case "Harbor3":
		case "Harbor4":
			menu = "HarborMenu";
			break;
		default:
			menu = "DemoMenu";
			break;
		}

		return menu;
	}

	public string GetOptionalNextLevelNameAndDescription(string currentLevelName) {
		// The result holds the optional level name, a tab, then the prompt text; it is empty for
		// levels that offer no extra step.
		String nameDescription = string.Empty;

		switch (currentLevelName) {
		case "Granary3":
			nameDescription = "TutorialUpgrade\tYou unlocked a spell!\nUpgrade: Transform Pawns into\nstronger pieces.\nLearn how to use it?";
			break;
		case "Harbor3":
			nameDescription = "TutorialKing\tKing's Ability unlocked!\nDo you want to learn\nhow to use it?";
			break;
		}

		return nameDescription;
	}

	public void AnswerSurveyQuestion(int questionID, int answerID) {
		// The key is the prefix plus the question number: question 3 is stored under
		// "SurveyQuestion3".
		PlayerPrefs.SetInt("SurveyQuestion" + questionID, answerID);
	}

	public bool IsSurveyQuestionAnswered(int questionID) {
		return true;
	}

	public void CompletedAboutLevel(String levelname) {
		// Stores 1, but HasCompletedAboutLevel only checks that the key is present, so any stored
		// value counts.
		PlayerPrefs.SetInt(levelname, 1);
	}

	public bool HasCompletedAboutLevel(String levelname) {
		if (PlayerPrefs.HasKey(levelname))
			return true;
		else
			return false;
	}

	///////////////////////////////////////////////////////////////////////////
	// Level Loading

	public void LoadNextLevelForThisScene () {
		Debug.Log ("LoadNextLevelForThisScene");
		// In demo mode this goes through the demo table; otherwise it always loads "Title".
		Application.LoadLevel(GetNextLevelName(Application.loadedLevelName));
	}

	public void LoadIntro(bool loadMenuOnReturn) {
		// The caller decides whether the title shows the menu afterwards; the reveal is always
		// slow here.
		titleLoadsMenu = loadMenuOnReturn;
		titleSlowReveal = true;
		Application.LoadLevel("IntroCinematic");
	}

	public void LoadTitle() {
		// LoadTitle and LoadMenu both open DemoMenu and differ only in titleLoadsMenu.
		titleLoadsMenu = false;
		titleSlowReveal = false;
		Application.LoadLevel("DemoMenu");
	}

	public void LoadMenu() {
		titleLoadsMenu = true;
		titleSlowReveal = false;
		Application.LoadLevel("DemoMenu");
	}

	public void RestartLevel() {
		// Metrics is told about the restart before the same scene reloads.
		Metrics.Instance.RestartLevel();
		Application.LoadLevel(Application.loadedLevelName);
	}

	void OnApplicationQuit() {
		// Unless the closing scene is already showing or a quit was already cancelled, this logs
		// play time in whole seconds (125.7 becomes 125), cancels the quit and loads DemoComplete.
		// The next quit then passes, because allowExitApplication is now true.
		if (Application.loadedLevelName.ToLower() != "democomplete" && !allowExitApplication) {

			GoogleAnalytics.Instance.LogEvent("game", "playtime session", (int) Time.fixedTime);

			isExitingApplication = true;
			Application.CancelQuit();
			allowExitApplication = true;
			Application.LoadLevel("DemoComplete");
		}
	}

	public bool IsExitingApplication() {
		return isExitingApplication;
	}

	public void SetKingName(string newName) {
		PlayerPrefs.SetString("KingName", newName);
	}

	public string GetKingName() {
		if (PlayerPrefs.HasKey("KingName")) {
			return PlayerPrefs.GetString("KingName");
		} else {
			// Returns "Undefined" when no name has been stored; GetQueenName does the same.
			return "Undefined";
		}
	}

	public void SetQueenName(string newName) {
		PlayerPrefs.SetString("QueenName", newName);
	}

	public string GetQueenName() {
		if (PlayerPrefs.HasKey("QueenName")) {
			return PlayerPrefs.GetString("QueenName");
		} else {
			return "Undefined";
		}
	}

	public void SetCrownType(CrownType type) {
		PlayerPrefs.SetInt("CrownType", (int) type);
	}

	public CrownType	GetCrownType() {
		if (PlayerPrefs.HasKey("CrownType")) {
			return (CrownType) PlayerPrefs.GetInt("CrownType");
		} else {
			// A missing key gives CrownType.None.
			return CrownType.None;
		}
	}

	/// <summary>
	/// Waits for the request to finish, then sets the flag from whether an error came back;
	/// IsKickstarterActive and IsStoreActive follow the same pattern for their own flags.
	/// </summary>
	private IEnumerator IsIndieGogoActive() {
		string url = "http://game-site.example/activate_indiegogo_link.png";
		var www = new WWW (url);
		yield return www;
		
		if(string.IsNullOrEmpty(www.error)) {
			__indiegogoActive = true;
		}else {
			__indiegogoActive = false;
		}
	}

	private IEnumerator IsKickstarterActive() {
		string url = "http://game-site.example/activate_kickstarter_link.png";
		var www = new WWW (url);
		yield return www;
		
		if(string.IsNullOrEmpty(www.error)) {
			__kickstarterActive = true;
		}else {
			__kickstarterActive = false;
		}
	}

	private IEnumerator IsStoreActive() {
		string url = "http://game-site.example/activate_store_link.png";
		var www = new WWW (url);
		yield return www;
		
		if(string.IsNullOrEmpty(www.error)) {
			__storeActive = true;
		}else {
			__storeActive = false;
		}
	}
}
