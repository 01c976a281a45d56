/*
 * Runs a scene's scenario menu. Awake builds the buttons, card and start button and fills the text
 * for the chosen demoMenu. After a one-second delay Update shows the scenario list. Picking a
 * scenario shows its details, unless it has an intro scene, which is loaded directly. The start
 * button calls LoadSelectedScenario, which branches to a survey question, a battle transition or
 * an intro scene. Update then drives the timed steps for the SurveyAnswered and ToBattle states.
 */
using UnityEngine;

public class SceneMenu : MonoBehaviour {
	/// <summary>
	/// Seconds before the scenario list first appears.
	/// </summary>
	private float startDelay = 1.0f;
	/// <summary>
	/// Seconds the "Thanks!" button stays up before loading continues; it is not reset.
	/// </summary>
	private float surveyOKWaitTimer = 2.0f;
	
	/// <summary>
	/// Scenario IDs run from 1 to this count, and the arrays are indexed by ID minus 1.
	/// </summary>
	private int scenarioCount = 4;
	
	public DemoMenuName demoMenu;
	
	public GameObject AudioUIObject;
	public GameObject ScenarioButtonObject;
	public GameObject SceneMenuBackObject;
	public GameObject SceneMenuStartObject;
	public GameObject TextCardObject;
	public GameObject ToBattle;
	public GameObject QuitChessHeroes;
	
	private bool initialized;
	
	private bool waitingToLoadScenario;
	private bool showingSurveyQuestion;
	
	private int selectedScenarioID;
	/// <summary>
	/// Survey question shown before each scenario; -1 means none.
	/// </summary>
	private int[] preScenarioSurveyQuestionID;
	
	private string loadScenarioName;
	
	private AnimatedMenuItem tutorialButton;
	private AnimatedMenuItem[] scenarioTitles;
	private GameObject _backButton;
	private GameObject _quitChessHeroes;
	private ScenarioObjects scenarioObjects;
	private SceneMenuStart startButton;
	
	/// <summary>
	/// Starts as List, the enum's first value, until a later step changes it.
	/// </summary>
	private State state;
	
	private TextCard textCard;
	private ToBattle toBattle;
	
	protected SceneName sceneName;
	protected string sceneTitle;
	
	protected string[] scenarioName;
	protected string[] scenarioText;
	protected string[] scenarioIntroScene;
	// -------------------------------------
	
	void Awake() {
		// Creates the shared audio object only if no instance exists yet, so returning to this
		// scene does not add a second one.
		if (AudioUI.Instance == null) {
			Instantiate(AudioUIObject);
		}
		scenarioObjects = GameObject.Find("ScenarioObjects").GetComponent<ScenarioObjects>();
		
		_backButton = (GameObject)Instantiate(SceneMenuBackObject);
		_backButton.GetComponent<ButtonGeneric>().SetParentObject(gameObject);
		
		scenarioTitles = new AnimatedMenuItem[scenarioCount];
		scenarioTitles[0] = ((GameObject)Instantiate(ScenarioButtonObject)).GetComponent<AnimatedMenuItem>();
		scenarioTitles[1] = ((GameObject)Instantiate(ScenarioButtonObject)).GetComponent<AnimatedMenuItem>();
		scenarioTitles[2] = ((GameObject)Instantiate(ScenarioButtonObject)).GetComponent<AnimatedMenuItem>();
		scenarioTitles[3] = ((GameObject)Instantiate(ScenarioButtonObject)).GetComponent<AnimatedMenuItem>();
		
		// The card is placed at (400, 250), the middle of the 800x600 layout, in front of the
		// scenario buttons.
		textCard = ((GameObject)Instantiate(TextCardObject, new Vector3(400, 250, -2), TextCardObject.transform.rotation)).GetComponent<TextCard>();
		startButton = ((GameObject)Instantiate(SceneMenuStartObject)).GetComponent<SceneMenuStart>();
		
		// Text must be filled in before SetTextStrings hands it to the buttons.
		InitializeData();
		SetTextStrings();
		
		Screen.showCursor = true;
		
		_quitChessHeroes = (GameObject)Instantiate(QuitChessHeroes);
		
	}
	
	void Start() {
		// If both objects exist, the later check wins, so "Load Abilities" takes precedence.
		if (GameObject.Find("Load Spells")) {
			tutorialButton = GameObject.Find("Load Spells").GetComponent<AnimatedMenuItem>();
		}
		if (GameObject.Find("Load Abilities")) {
			tutorialButton = GameObject.Find("Load Abilities").GetComponent<AnimatedMenuItem>();
		}
	}
	
	private void InitializeData() {
		scenarioName = new string[scenarioCount];
		scenarioText = new string[scenarioCount];
		scenarioIntroScene = new string[scenarioCount];
		// An empty intro scene means that scenario goes through the details card instead of
		// loading a scene at once.
		for (int i=0;i<scenarioCount;i++) {scenarioIntroScene[i] = string.Empty;}
		
		preScenarioSurveyQuestionID = new int[scenarioCount];
		
		// Only Castle scenario 1 has an intro scene and a survey question (ID 0); every other
		// entry uses the defaults.
		switch (demoMenu) {
			case DemoMenuName.Castle:
				sceneName = SceneName.Castle;
				sceneTitle = "Castle Attack";
			
				scenarioName[0] = "The Vanishing Court";
				scenarioText[0] = "One day, the " + Profile.Instance.GetKingName() + " emerged\nfrom his castle, only to find\nthe courtyard...    empty!\nWhen enemy Pawns came\nthrough the gate, it\nwas time to take action!";
				scenarioIntroScene[0] = "Castle 1 Intro";
				preScenarioSurveyQuestionID[0] = 0;
			
				scenarioName[1] = "Against The Wall";
				scenarioText[1] = "The full game has a series of cinematics\nthat describe an epic story arc.\n\nHere, the captured Pawns change to\nthe " + Profile.Instance.GetKingName() + "'s color, and just in time!";
				preScenarioSurveyQuestionID[1] = -1;
			
				scenarioName[2] = "Breaking Through";
				scenarioText[2] = "Not every scenario is focused\non capturing enemy pieces.\n\nHere, the " + Profile.Instance.GetKingName() + " must escape into the\ncapital city to free other pieces!";
				preScenarioSurveyQuestionID[2] = -1;
			
				scenarioName[3] = "King of Pawns";
				scenarioText[3] = "Each stage has a boss battle.\nMost bosses have a unique ability,\nbut this one is just an overgrown pawn!\n\nBy this point in the full game,\nthe " + Profile.Instance.GetKingName() + " has freed more pieces.";
				preScenarioSurveyQuestionID[3] = -1;
				break;
			case DemoMenuName.Harbor:
				sceneName = SceneName.Harbor;
				sceneTitle = "Harbor Battle";
			
				scenarioName[0] = "Pier Review";
				scenarioText[0] = "Enough with the chit-chat, eh?\nLet's get back to fighting!";
				preScenarioSurveyQuestionID[0] = -1;
			
				scenarioName[1] = "Anti-Piracy Measures";
				scenarioText[1] = "The " + Profile.Instance.GetKingName() + " gains and loses powers\nover the course of the game.\nThings are about to get dire!";
				preScenarioSurveyQuestionID[1] = -1;
			
				scenarioName[2] = "Waves of Illness";
				scenarioText[2] = "Some scenarios ask you to prevent\npieces from reaching your home row.\n\nStop this disease-ridden army\nfrom landing on the shore!";
				preScenarioSurveyQuestionID[2] = -1;
			
				scenarioName[3] = "The Sea King";
				scenarioText[3] = "Get ready for another Boss Battle.\nYou'll have to work fast,\nor risk getting swept away!";
				preScenarioSurveyQuestionID[3] = -1;
				break;
			case DemoMenuName.Granary:
				sceneName = SceneName.Granary;
				sceneTitle = "The Dead Fields";
			
				scenarioName[0] = "The Lone Windmill";
				scenarioText[0] = "You'll often be outnumbered,\nbut never outgunned.\n\nUse Battle Magic to tilt the odds\nin your favor!";
				preScenarioSurveyQuestionID[0] = -1;
			
				scenarioName[1] = "Defending the Granary";
				scenarioText[1] = "Some scenarios feature boards with\ndifferent terrain types.\n\nHere, the " + Profile.Instance.GetKingName() + "'s troops have\nbarricaded themselves behind a short wall!";
				preScenarioSurveyQuestionID[1] = -1;
			
				scenarioName[2] = "Fields of Blood";
				scenarioText[2] = "Four Bishops and their allies\nwait for you on a jumbled battlefield.\nUse everything you know to win!";
				preScenarioSurveyQuestionID[2] = -1;
			
				scenarioName[3] = "The Scarecrow King";
				scenarioText[3] = "It all comes down to this!\nThe Scarecrow King can frustrate\nyour sliding pieces.\nTake him out early!";
				preScenarioSurveyQuestionID[3] = -1;
				break;
		}
	}
	
	private void SetTextStrings() {
		GameObject.Find("SceneTitle").GetComponent<SceneTitle>().SetTitle(sceneTitle);
		for (int i=0;i<scenarioCount;i++) {
			// Buttons receive 1-based IDs, which come back through ShowScenarioDetails.
			scenarioTitles[i].gameObject.GetComponent<ScenarioButton>().SetData(sceneName, scenarioName[i], i+1, i+1);
		}
	}
	
	private void Update() {
		// The list appears only once the start delay has run out; the clouds are removed in the
		// same frame.
		if (!initialized) {
			if (startDelay > 0.0f) {startDelay -= Time.deltaTime;}
			else {
				ShowScenarioList();
				initialized = true;
				if (GameObject.Find("MenuClouds")) {Object.Destroy(GameObject.Find("MenuClouds"));}
			}
		} else {
			switch (state) {
				case State.ToBattle:
					// Polled each frame until the transition reports ready, then the scene named
					// in loadScenarioName is loaded.
					if (toBattle.IsReady()) {Application.LoadLevel(loadScenarioName);}
					break;
				case State.SurveyAnswered:
					// When the timer expires, LoadSelectedScenario runs again. Its survey branch
					// is skipped only if Profile now reports the question answered.
					surveyOKWaitTimer -= Time.deltaTime;
					if (surveyOKWaitTimer <= 0.0f) {
						LoadSelectedScenario();
					}
					break;
			}
		}
	}
		
	/// <summary>
	/// Also used by GoBack. EnterStage moves a title parked by the details view back from off stage
	/// to its own resting point.
	/// </summary>
	public void ShowScenarioList() {
		for (int i=0;i<scenarioTitles.Length;i++) {
			scenarioTitles[i].gameObject.SetActive(true);
			scenarioTitles[i].EnterStage();
			// Colliders are turned back on because the details view disables the selected title's
			// collider.
			if (scenarioTitles[i].collider) {scenarioTitles[i].collider.enabled = true;}
		}
		state = State.List;
		if (tutorialButton) {tutorialButton.EnterStage();}
	}
	
	/// <summary>
	/// Scenario 3 uses index 2. Titles other than that one are hidden, and the chosen one is parked
	/// at (400, 456) with its collider off so it cannot be tapped again.
	/// </summary>
	public void ShowScenarioDetails(int scenarioID) {
		
		if (scenarioIntroScene[scenarioID-1].Equals(string.Empty)) {
		
			selectedScenarioID = scenarioID;
			
			for (int i=0;i<scenarioTitles.Length;i++) {
				if (i != scenarioID-1) {scenarioTitles[i].gameObject.SetActive(false);}
				else {
					scenarioTitles[i].transform.position = new Vector3(400, 456, -4);
					scenarioTitles[i].collider.enabled = false;
				}
			}
			
			textCard.gameObject.SetActive(true);
			startButton.gameObject.SetActive(true);
			
			textCard.GetComponent<AnimatedMenuItem>().EnterStage();
			startButton.GetComponent<AnimatedMenuItem>().EnterStage();
			
			textCard.SetText(scenarioText[scenarioID-1]);
			
			state = State.Details;
			
			// The tutorial button leaves while details are shown and returns with the list.
			if (tutorialButton) {tutorialButton.ExitStage();}
		} else {
			Application.LoadLevel(scenarioIntroScene[scenarioID-1]);
		}
	}
	
	private void HideScenarioDetails() {
		textCard.gameObject.SetActive(false);
		startButton.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// In the details view, Back returns to the list; from the list it leaves the scene.
	/// </summary>
	public void GoBack() {
		if (state.Equals(State.Details)) {
			HideScenarioDetails();
			ShowScenarioList();
		} else {
			if (Profile.Instance.IsDemo()) {Profile.Instance.LoadMenu();}
			else {Application.LoadLevel("Title");}
		}
	}
	
	public void LoadSelectedScenario() {
		
		// Requires selectedScenarioID, which ShowScenarioDetails sets.
		int preScenarioSurveyQuestion = preScenarioSurveyQuestionID[selectedScenarioID-1];
		
		// A survey is shown only when one is set and not yet answered. The menu animates out, the
		// back button is destroyed, and state becomes Survey until SurveyQuestionAnswered.
		if ((preScenarioSurveyQuestion >= 0) && (!Profile.Instance.IsSurveyQuestionAnswered(preScenarioSurveyQuestion))) {
			Object.Destroy(_backButton);
			textCard.GetComponent<AnimatedMenuItem>().ExitStage(0.4f);
			startButton.GetComponent<AnimatedMenuItem>().ExitStage(0.4f);
			
			scenarioTitles[selectedScenarioID-1].ExitStage(0.4f);
			GameObject.Find("SceneTitle").GetComponent<AnimatedMenuItem>().ExitStage(0.2f);
			
			GameObject surveyQuestion = (GameObject)Instantiate(scenarioObjects.SurveyQuestion);
			surveyQuestion.GetComponent<SurveyQuestion>().ShowQuestionID(preScenarioSurveyQuestion);
			
			state = State.Survey;
		} else if (scenarioIntroScene[selectedScenarioID-1].Equals(string.Empty)) {
			// The enum name plus the ID forms the scene name; for example Castle and ID 2 give
			// "Castle2".
			loadScenarioName = sceneName.ToString()+selectedScenarioID.ToString();
			
			toBattle = ((GameObject)Instantiate(ToBattle)).GetComponent<ToBattle>();
			toBattle.Activate();
			
			AudioUI.Instance.Play(AudioEffectName.ReverseSweep);
			
			state = State.ToBattle;
			
			// Removes "ButtonNew" and strips the other MissionUI colliders, so nothing can be
			// tapped during the transition.
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("MissionUI")) {
				if (go.name.Equals("ButtonNew")) {
					Destroy(go);
				} else if (go.collider) {
					Destroy(go.collider);
				}
			}
			
			Object.Destroy(_quitChessHeroes);
			
		} else {
			Application.LoadLevel(scenarioIntroScene[selectedScenarioID-1]);
		}
	}
	
	/// <summary>
	/// SetOnStagePosition computes the off-stage point from the prefab's own style. The FromBottom
	/// assignment comes after it, and EnterStage does not recompute that point.
	/// </summary>
	public void SurveyQuestionAnswered() {
		GameObject buttonOkSurvey = (GameObject)Instantiate(scenarioObjects.ButtonOK);
		buttonOkSurvey.GetComponent<ButtonOK>().SetParentObject(gameObject);
		buttonOkSurvey.GetComponent<ButtonOK>().SetText("Thanks!");
		buttonOkSurvey.GetComponent<AnimatedMenuItem>().SetOnStagePosition(new Vector3(400, 300, -4));
		buttonOkSurvey.GetComponent<AnimatedMenuItem>().entranceStyle = EntranceStyle.FromBottom;
		buttonOkSurvey.GetComponent<AnimatedMenuItem>().EnterStage();
		
		state = State.SurveyAnswered;
	}
	
	// UI
	public void ButtonTappedWithParameter(string parameter) {
		// Any other parameter is ignored.
		if (parameter.Equals("Back")) {GoBack();}
	}
	
	enum State {
		List,
		Details,
		Survey,
		SurveyAnswered,
		ToBattle
	}
}
