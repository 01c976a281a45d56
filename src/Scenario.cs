/*
 * Runs one chess scenario in Unity as a state machine: EnterScenarioState performs the one-time
 * entry actions of a ScenarioState, and Update polls the current state each frame until a
 * condition moves it on, such as pieces landing, a popup closing, a timer running out or an event
 * arriving. A subclass supplies board size, pieces and rules in InitializeVariables, which Start
 * calls before the piece grid is allocated. Pieces are queued through AddPiece and spawned in the
 * AddPieces state. Each turn passes through TurnStart, which rebuilds move lists, restricts them
 * around the active king and detects check and checkmate, then Gameplay, where the player or the
 * Commander moves and MoveCompleted either ends the game or hands over the turn. The chessPiece
 * grid, activeChessPiece, activeSpell and eventData are shared state that pieces, buttons and
 * instructional messages read and change through the public methods.
 */
using UnityEngine;
using System.Collections;

public abstract class Scenario : MonoBehaviour {

	/// <summary>
	/// Piece definitions filled by AddPiece and spawned by CreatePieces; Start recreates the list
	/// just before InitializeVariables runs.
	/// </summary>
	public ArrayList scenarioPieces;
	public string dialogStartText;
	public string dialogEndText;
	public GameObject DisplayChessPieceObject;
	public GameObject BossChessPieceObject;
	public GameObject HighSpace;
	public bool __HideUI;
	public bool __CancelAI;
	public bool __UseCustomCaptureCamera;
	public bool __TrailerShowOffBoss;
	/// <summary>
	/// When nonzero, Awake copies this into Time.timeScale; zero leaves the global time scale as it
	/// is.
	/// </summary>
	public float __TimeScale;
	public Vector3 customCapturePostion;
	public Vector3 customCaptureRotation;
	public float  customCaptureFOV;
	public float showBossRotateSpeed;
	public float bossCamPositionY;
	public float bossCamRotationX;
	/// <summary>
	/// AddPiece appends one line here for every queued piece.
	/// </summary>
	public string moveLog = "Move Log\n";
	/// <summary>
	/// Passed to SetHeight on every normal board space; high spaces keep the height of their
	/// prefab.
	/// </summary>
	public float boardSpaceHeight = 1.0f;
	
	protected bool animateBoardCreation;
	protected bool allowPlayerKingToMoveIntoCheck;
	protected bool blockChessPieceSelection;
	protected bool isExecuteButtonEnabled;
	/// <summary>
	/// Indexed by playerID minus one and recomputed by DetermineIfKingsInCheck at each non-tutorial
	/// TurnStart.
	/// </summary>
	protected bool [] isKingInCheck;
	protected bool isPlayer2CPU;
	protected bool isTutorial;
	protected bool player1StartsWithNoKing;
	protected bool showBoardPieces;
	protected bool suppressWinConditionMessage;
	/// <summary>
	/// Rows are players 1 and 2, and columns are PieceType values 1 to 6 shifted down by one. The
	/// array is allocated in Start and applied once the pieces have landed in the AddPieces state.
	/// </summary>
	protected bool [,] specialAbilityAvailable;
	protected int activePlayerID;
	/// <summary>
	/// Counts down on player 1 turns while exactly one enemy piece remains; the Execute button is
	/// created when it reaches zero.
	/// </summary>
	protected int executeCountdown = 3;
	protected int instructionalMessagesRemaining;
	protected int sizeX;
	protected int sizeY;
	/// <summary>
	/// A negative ID means no survey is shown before leaving the level.
	/// </summary>
	protected int surveyQuestionID = -1;
	protected int CurrentScenarioID;
	protected int UnlocksScenarioID;
	protected int bossPieceX;
	protected int bossPieceY;
	private float commanderDelayTimer;
	/// <summary>
	/// Seconds of idle Gameplay, with no piece moving, that the AI waits before each
	/// Commander.MovePiece call.
	/// </summary>
	private float commanderDelayTime = 0.5f;
	protected float originX;
	protected float originY;
	private float surveyOKWaitTimer = 2.0f;
	/// <summary>
	/// Delay between entering GameOver and showing the PostGame screens; it is never reset, so it
	/// runs once per scene load.
	/// </summary>
	protected float waitToShowMissionCompleteUITimer = 0.5f;
	protected ArrayList piecesThatCanCaptureActivePlayersKing;
	protected BoardSpace [,] boardSpace;
	protected BossAbility activeBossAbility;
	protected ButtonGeneric executeButton;
	protected ChessPiece [,] chessPiece;
	protected ChessPiece activeChessPiece;
	protected ChessPiece specialMoveChessPiece;
	protected Commander commander;
	protected ForcedSelection forcedSelection;
	protected MagicSpell activeSpell;
	protected PieceEventData eventData;
	protected ScenarioObjects scenarioObjects;
	protected SceneName CurrentSceneName;
	protected SceneName UnlocksSceneName;
	protected SpecialWinCondition specialWinCondition;
	protected SpecialFailCondition specialFailCondition;
	protected SpecialMoveCinematic specialMoveCinematic;
	protected PieceType profileHeroPieceOnStart;
	protected PieceType profileEnemyPieceOnStart;
	protected Spells spells;
	
	/// <summary>
	/// Holds the stars and the optional checkmate ribbon created at PostGame so that
	/// WaitingToExitLevel can remove them.
	/// </summary>
	private ArrayList victoryStars = new ArrayList();
	private bool debugWin;
	private bool checkmateVictory;
	private ScenarioState scenarioState;
	
	private GameObject optionsMenuIcon;
	private GameObject restartIcon;
	private GameObject skipScenarioIcon;
	/// <summary>
	/// Objects tagged Instructions that are hidden while a special move cinematic plays and shown
	/// again when it completes.
	/// </summary>
	private GameObject [] activeButtons;
	private BoardCamera boardCamera;
	
	/// <summary>
	/// Subclasses set sizeX and sizeY and queue pieces here. Start calls it after scenarioPieces
	/// and specialAbilityAvailable exist and before the chessPiece grid is sized.
	/// </summary>
	protected abstract void InitializeVariables();
	protected virtual void AddScheduledMoves() {}
	
	protected bool isMissionScenario;
	public bool scenarioStartReadyForPlayer1;
	private bool show2PVictoryGUI;
	protected int winnerPlayerID;
	protected bool readyToPlay;
	protected bool waitingForMissionUI;
	protected bool gameOver;
	protected bool showAbilitiesMenu;
	protected bool dropEnemyPiecesFirst;
	protected string [] pageStrings;
	private int currentPage;
	private AnimatedMenuItem pageAnimation;
	private AnimatedMenuItem buttonAnimation;
	TextMesh pageText;
	GameObject lightChessPiece;
	GameObject darkChessPiece;
	
	protected PieceType tutorialPieceType;
	protected TutorialName tutorialName;
	
	/// <summary>
	/// Subclasses return true for squares that CreateBoard builds from the HighSpace prefab instead
	/// of a normal board space.
	/// </summary>
	public virtual bool IsBoardSpaceHigh (int x, int y) { return false; }
	
	void Awake() {
		// Awake runs before any Start, so the prefab holder and the audio and music singletons
		// exist by the time Start uses them. Each singleton is instantiated only if no instance
		// exists yet.
		scenarioObjects = GameObject.Find("ScenarioObjects").GetComponent<ScenarioObjects>();
		if (AudioUI.Instance == null) {
			Instantiate(scenarioObjects.AudioUI);
		}
		if (MusicManager.Instance == null) {
			Instantiate(scenarioObjects.MusicManager);
		}
		if (__TimeScale != 0.0f) {
			Time.timeScale = __TimeScale;
		}
		isKingInCheck = new bool[2];
	}
	
	// Use this for initialization
	void Start () {
		GameObject vignetteFade = GameObject.Find("VignetteFade");
		if (vignetteFade) {
			vignetteFade.GetComponent<VignetteFade>().FadeOut(1.0f);
		}
		Screen.showCursor = true;
		// Both of these must exist before InitializeVariables, because a subclass fills them
		// through AddPiece and SetSpecialAbilityAvailable.
		scenarioPieces = new ArrayList();
		specialAbilityAvailable = new bool[2, 6];
		boardCamera = GameObject.Find("BoardCamera").GetComponent<BoardCamera>();
		if (GameObject.Find("Spells")) {
			spells = GameObject.Find("Spells").GetComponent<Spells>();
		}
		else {
		  spells = ((GameObject)Instantiate(scenarioObjects.Spells)).GetComponent<Spells>();
		}
		showBoardPieces = true;
		InitializeVariables();
		specialMoveChessPiece = null;
		// The grid is sized only after InitializeVariables has set sizeX and sizeY.
		chessPiece = new ChessPiece[sizeX, sizeY];
		winnerPlayerID = 0;
		// In tutorials the camera always receives false for the mission flag.
		if (isTutorial) {
			GameObject.Find("BoardCamera").GetComponent<BoardCamera>().Initialize(sizeX, sizeY, false);
		}
		else {
			GameObject.Find("BoardCamera").GetComponent<BoardCamera>().Initialize(sizeX, sizeY, isMissionScenario);
		}
		eventData = null;
		// The three icons exist only when the UI is shown, and they stay hidden until Gameplay is
		// entered. Both later uses, in GameOver and Gameplay, are guarded by __HideUI.
		if (!__HideUI) {
			optionsMenuIcon = (GameObject)Instantiate(scenarioObjects.OptionsMenuIcon);
			optionsMenuIcon.SetActive(false);
			restartIcon = (GameObject)Instantiate(scenarioObjects.RestartIcon);
			restartIcon.SetActive(false);
			skipScenarioIcon = (GameObject)Instantiate(scenarioObjects.SkipScenarioIcon);
			skipScenarioIcon.SetActive(false);
		}
		// Tutorials build the board through the CreateBoard state, which Update holds until every
		// space is ready before the intro pages appear. Other scenarios build the board at once,
		// create the Commander, let a subclass add scheduled moves and go straight to AddPieces.
		if (isTutorial) {
			MusicManager.Instance.Play(MusicTrack.Strum);
			EnterScenarioState(ScenarioState.CreateBoard);
		}
		else {
			CreateBoard();
			commander = ((GameObject)Instantiate(scenarioObjects.Commander, Vector3.zero, Quaternion.identity)).GetComponent<Commander>();
			commander.Initialize(this, 1);
			AddScheduledMoves();
			EnterScenarioState(ScenarioState.AddPieces);
		}
	}
	
	public void EnterScenarioState(ScenarioState newState) {
		
		// The state is stored before the entry actions run, so a nested EnterScenarioState call
		// inside a case replaces it and the last call wins.
		scenarioState = newState;
		GameObject instructionalMessage;
		
		switch (newState) {
			case ScenarioState.AddPieces:
				if (isTutorial) {
					GameObject.Find("TextTitle").GetComponent<AnimatedMenuItem>().moveTime = 0.5f;
					GameObject.Find("TextTitle").GetComponent<AnimatedMenuItem>().ExitStage();
					Destroy(lightChessPiece);
					Destroy(darkChessPiece);
				}
				// Player 1 pieces are spawned before player 2. An optional boss piece for player 2
				// is then placed at bossPieceX, bossPieceY and counted in Metrics like any
				// starting piece.
				CreatePieces(1);
				CreatePieces(2);
				if (BossChessPieceObject != null) {
					GameObject bossPiece;
					bossPiece = (GameObject)Instantiate(BossChessPieceObject, Vector3.zero, BossChessPieceObject.transform.rotation);
					bossPiece.GetComponent<ChessPiece>().StartAtXY(bossPieceX, bossPieceY, originX, originY, waitingForMissionUI);
					bossPiece.GetComponent<ChessPiece>().SetPlayer(2);
					chessPiece[bossPieceX, bossPieceY] = bossPiece.GetComponent<ChessPiece>();
					Metrics.Instance.AddStartingPiece(2);
				}
				boardCamera.SnapToGameCamera();
			break;
			case ScenarioState.BossAbility:
				if (activeBossAbility) {
					activeBossAbility.Activate();
				}
			break;
			case ScenarioState.CastSpell:
				// Entry actions for the spell stored in activeSpell. If no piece is selected yet,
				// a prompt asks for one and Update's CastSpell case waits for the selection event.
				switch (activeSpell) {
					case MagicSpell.Enrage:
						Debug.Log("Cast spell: enrage");
						// In tutorials nothing happens on entry; Update's CastSpell case reacts to
						// the next selection made by player 1.
						if (!isTutorial) {
							if (activeChessPiece == null) {
								Debug.Log("hey");
								instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
								instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select one of your pieces", 0);
								instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent(PieceType.None, PieceEvent.Selected, 1);
								instructionalMessage.GetComponent<InstructionalMessage>().PushMessage(0);
							}
							else if (activeChessPiece.GetMoveList().Count == 0) {
								instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
								instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("That " + activeChessPiece.pieceType.ToString() + " can't move!", 0);
								instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK();
								instructionalMessage.GetComponent<InstructionalMessage>().PushMessage(0);
								DeselectAllChessPieces();
								activeChessPiece = null;
								spells.RefundSpell(MagicSpell.Enrage);
								EnterScenarioState(ScenarioState.Gameplay);
							}
							else {
								// A movable piece is bound to move next and its captures shake the
								// camera; after the cinematic, MoveCompleted grants it a second
								// move.
								Metrics.Instance.NoteSpellCast();
								activeChessPiece.SetMustMoveThisPiece(true);
								activeChessPiece.SetShakesCameraOnCapture(true);
								StartSpecialMoveCinematic(activeChessPiece, SpecialMoveCinematicType.Enrage);
							}
						}
					break;
					case MagicSpell.Upgrade:
						if (activeChessPiece == null) {
							// No prompt is shown during the Upgrade tutorial, but Update still
							// waits for player 1 to select a Pawn.
							if (!tutorialName.Equals(TutorialName.Upgrade)) {
								instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
								instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select one of your Pawns", 0);
								instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent(PieceType.Pawn, PieceEvent.Selected, 1);
								instructionalMessage.GetComponent<InstructionalMessage>().PushMessage(0);
							}
						}
						else {
							Debug.Log("Already had an active chess piece: " + activeChessPiece.gameObject.name);
							// An already selected Pawn goes straight to the piece menu. eventData
							// is cleared first so that the WaitingForChangePiece check in Update
							// does not mistake the selection event for a menu choice.
							if (activeChessPiece.pieceType == PieceType.Pawn) {
								eventData = null;
								EnterScenarioState(ScenarioState.WaitingForChangePiece);
							}
							else {
								Debug.Log("Had to deselect non-Pawn piece");
								DeselectAllChessPieces();
								instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
								instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select one of your Pawns", 0);
								instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent(PieceType.Pawn, PieceEvent.Selected, 1);
								instructionalMessage.GetComponent<InstructionalMessage>().PushMessage(0);
							}
						}
					break;
				}
			break;
			case ScenarioState.CreateBoard:
				CreateBoard();
			break;
			case ScenarioState.ExitLevel:
				// When the profile offers an optional level, its text holds two tab-separated
				// fields: the level that Yes loads, followed by the text shown on the card. No
				// loads the regular next level.
				string nextLevelName = Profile.Instance.GetOptionalNextLevelNameAndDescription(Application.loadedLevelName);
				if (nextLevelName.Equals(string.Empty)) {
					Application.LoadLevel(Profile.Instance.GetNextLevelName(Application.loadedLevelName));
				}
				else {
					string [] nextLevelParameters = nextLevelName.Split('\t');
					GameObject textCard;
					textCard = (GameObject)Instantiate(scenarioObjects.TextCard);
					textCard.GetComponent<TextCard>().SetText(nextLevelParameters[1]);
					textCard.GetComponent<AnimatedMenuItem>().SetOnStagePosition(new Vector3(400, 300, -3.0f));
					textCard.GetComponent<AnimatedMenuItem>().EnterStage();
					AudioUI.Instance.Play(AudioEffectName.Sweep);
					GameObject btnYes = (GameObject)Instantiate(scenarioObjects.ButtonOK);
					btnYes.GetComponent<ButtonOK>().SetText("Yes");
					btnYes.AddComponent<BTN_ChooseTutorial>();
					btnYes.GetComponent<BTN_ChooseTutorial>().loadsLevel = nextLevelParameters[0];
					btnYes.GetComponent<AnimatedMenuItem>().SetOnStagePosition(new Vector3(300, 140, -5.0f));
					btnYes.GetComponent<AnimatedMenuItem>().EnterStage();
					GameObject btnNo = (GameObject)Instantiate(scenarioObjects.ButtonOK);
					btnNo.GetComponent<ButtonOK>().SetText("No");
					btnNo.AddComponent<BTN_ChooseTutorial>();
					btnNo.GetComponent<BTN_ChooseTutorial>().loadsLevel = Profile.Instance.GetNextLevelName(Application.loadedLevelName);
					btnNo.GetComponent<AnimatedMenuItem>().SetOnStagePosition(new Vector3(500, 140, -5.0f));
					btnNo.GetComponent<AnimatedMenuItem>().EnterStage();
				}
			break;
			case ScenarioState.ExecuteIntro:
				MusicManager.Instance.FadeOut(1.0f);
				MusicManager.Instance.Play(MusicTrack.Strum);
				// Assumes that player 1 still has a king and player 2 has at least one piece. The
				// Execute button that leads here is created only when one enemy piece remains.
				// Update enters Execute once the camera is back in its default state.
				boardCamera.CinematicExecuteIntro(GetKingForPlayer(1).transform.position, ((ChessPiece)GetAllChessPiecesForPlayer(2)[0]).transform.position, 3.0f);
			break;
			case ScenarioState.Execute:
				// The target is the first player 2 piece in row-major scan order, which is the
				// only enemy piece left when the button was created.
				ChessPiece attacker = GetKingForPlayer(1);
				ChessPiece target = (ChessPiece)GetAllChessPiecesForPlayer(2)[0];
				Debug.Log("Executing " + target.gameObject.name);
				attacker.Select();
				attacker.ExecuteTargetChessPiece(target, this);
			break;
			case ScenarioState.GameOver:
				// Removes the Execute button and the spells and hides the icons. After a win,
				// player 1 pieces get a Jumper. The result goes to Metrics unless the win came
				// from the debug shortcut, and activePlayerID is set to 0 so no player is active.
				if (executeButton) {
					Destroy(executeButton.gameObject);
				}
				if (spells) {
					Destroy(spells.gameObject);
				}
				// These icons are created only when __HideUI is false.
				if (!__HideUI) {
					optionsMenuIcon.SetActive(false);
					restartIcon.SetActive(false);
					skipScenarioIcon.SetActive(false);
				}
				if (winnerPlayerID == 1) {
					foreach (ChessPiece piece in GetAllChessPiecesForPlayer(1)) {
						piece.gameObject.AddComponent<Jumper>();
					}
					if (!debugWin) {
						Metrics.Instance.EndGameplay(true);
					}
				}
				else {
					Metrics.Instance.EndGameplay(false);
				}
				activePlayerID = 0;
			break;
			case ScenarioState.Gameplay:
				if (!__HideUI) {
					optionsMenuIcon.SetActive(true);
					restartIcon.SetActive(true);
					skipScenarioIcon.SetActive(true);
				}
			break;
			case ScenarioState.IntroHero:
				// Shows help for the first player 1 piece of the configured type. If the type is
				// None or no such piece exists, nothing is spawned and Update moves on at its next
				// pass.
				if (!profileHeroPieceOnStart.Equals(PieceType.None)) {
					ArrayList chessPiecesOfType = GetPiecesForPlayer(profileHeroPieceOnStart, 1);
					if (chessPiecesOfType.Count > 0) {
						GameObject aboutPiece = (GameObject)Instantiate(scenarioObjects.AboutPiece);
						aboutPiece.GetComponent<AboutPiece>().ShowHelpForChessPiece((ChessPiece)chessPiecesOfType[0]);
					}
				}
			break;
			case ScenarioState.IntroEnemy:
				if (!profileEnemyPieceOnStart.Equals(PieceType.None)) {
					ArrayList chessPiecesOfType = GetPiecesForPlayer(profileEnemyPieceOnStart, 2);
					if (chessPiecesOfType.Count > 0) {
						GameObject aboutPiece = (GameObject)Instantiate(scenarioObjects.AboutPiece);
						aboutPiece.GetComponent<AboutPiece>().ShowHelpForChessPiece((ChessPiece)chessPiecesOfType[0]);
					}
				}
			break;
			case ScenarioState.IntroFailCondition:
				if (!specialFailCondition.Equals(SpecialFailCondition.None)) {
					GameObject failCondition = (GameObject)Instantiate(scenarioObjects.AboutCondition);
					failCondition.GetComponent<AboutCondition>().ShowHelpForSpecialFailCondition(specialFailCondition);
				}
			break;
			case ScenarioState.IntroWinCondition:
				// When the win condition message is suppressed, the trailer flag frames the boss,
				// or player 2's king if there is no boss piece, with an auto-rotating camera.
				// Tuning fields left at zero keep the camera's defaults.
				if (!suppressWinConditionMessage) {
					GameObject winCondition = (GameObject)Instantiate(scenarioObjects.AboutCondition);
					winCondition.GetComponent<AboutCondition>().ShowHelpForSpecialWinCondition(specialWinCondition);
				}
				else {
					if (__TrailerShowOffBoss) {
						ChessPiece bossShowOff = GetBossPiece();
						if (bossShowOff == null) {
							bossShowOff = GetKingForPlayer(2);
						}
						boardCamera.MoveToVectorOverTime(bossShowOff.transform.position, 0.0f);
						if (showBossRotateSpeed != 0.0f) {
							boardCamera.AutoRotate(showBossRotateSpeed);
						}
						else {
							boardCamera.AutoRotate();
						}
						if (bossCamPositionY != 0.0f) {
							boardCamera.SetPositionY(bossCamPositionY);
						}
						if (bossCamRotationX != 0.0f) {
							boardCamera.SetRotationX(bossCamRotationX);
						}
					}
					else {
						// Without the trailer option the intro chain jumps straight to StartGame.
						EnterScenarioState(ScenarioState.StartGame);
					}
				}
			break;
			case ScenarioState.PostGame:
				// Labels on every piece are removed before the result screens appear.
				foreach (ChessPiece chessPiece in GetAllChessPieces()) {
					ClearLabelsOnObject(chessPiece.gameObject);
				}
				// Tutorials record completion and show their second page. Missions show the ribbon
				// and either the victory screen or Retry and Quit. Other scenarios set the flag
				// that OnGUI uses to draw the two-player result box.
				if (isTutorial) {
					Profile.Instance.CompletedTutorial(tutorialName);
					if (GameObject.Find("TextTitle")) {
						GameObject.Find("TextTitle").GetComponent<AnimatedMenuItem>().EnterStage();
					}
					ShowPage(1);
				}
				else if (isMissionScenario) {
					ScenarioCompleteRibbon ribbon = ((GameObject)Instantiate(scenarioObjects.ScenarioCompleteRibbon)).GetComponent<ScenarioCompleteRibbon>();
					if (winnerPlayerID == 1) {
						MusicManager.Instance.FadeOut(1.0f);
						MusicManager.Instance.Play(MusicTrack.Victory, true, 1.0f);
						// Completion and unlocking are recorded before any stars are counted, so a
						// debug win also unlocks progress.
						Profile.Instance.CompletedScenario(CurrentSceneName, CurrentScenarioID);
						Profile.Instance.UnlockScene(UnlocksSceneName, UnlocksScenarioID);
						GameObject victoryCard = (GameObject)Instantiate(scenarioObjects.VictoryCard);
						victoryCard.GetComponent<TextCard>().SetText(Metrics.Instance.GetPostGameStats());
						GameObject buttonOk = (GameObject)Instantiate(scenarioObjects.ButtonOK);
						buttonOk.GetComponent<ButtonOK>().SetParentObject(gameObject);
						buttonOk.GetComponent<AnimatedMenuItem>().EnterStageAfterWaitingForSeconds(1.0f);
						// Unless the win came from the debug key, each criterion adds one star:
						// fewer than 10 player moves, at least 75% of pieces kept, and either no
						// enemy left or a checkmate. For example, 8 moves with 0.8 retained and
						// two enemies left without checkmate earns 2 stars.
						int starsEarned = 0;
						if (!debugWin) {
							if (Metrics.Instance.GetLevelMoves() < 10) {
								starsEarned++;
							}
							if (Metrics.Instance.GetPiecesRetainedPercentage() >= 0.75f) {
								starsEarned++;
							}
							if (Metrics.Instance.GetEnemyRemaining() == 0 || checkmateVictory) {
								starsEarned++;
							}
						}
						// All three stars are always created and animate in from the left, bottom
						// and right; only the first starsEarned of them are filled.
						VictoryStar victoryStar = ((GameObject)Instantiate(scenarioObjects.VictoryStar)).GetComponent<VictoryStar>();
						victoryStar.SetPosition(1);
						AnimatedMenuItem StarAnimation = victoryStar.gameObject.AddComponent<AnimatedMenuItem>();
						StarAnimation.EnterStage(0.5f, EntranceStyle.FromLeft);
						if (starsEarned >= 1) {
							victoryStar.FillStar();
						}
						VictoryStar victoryStar2 = ((GameObject)Instantiate(scenarioObjects.VictoryStar)).GetComponent<VictoryStar>();
						victoryStar2.SetPosition(2);
						AnimatedMenuItem StarAnimation2 = victoryStar2.gameObject.AddComponent<AnimatedMenuItem>();
						StarAnimation2.EnterStage(0.5f, EntranceStyle.FromBottom);
						if (starsEarned >= 2) {
							victoryStar2.FillStar();
						}
						VictoryStar victoryStar3 = ((GameObject)Instantiate(scenarioObjects.VictoryStar)).GetComponent<VictoryStar>();
						victoryStar3.SetPosition(3);
						AnimatedMenuItem StarAnimation3 = victoryStar3.gameObject.AddComponent<AnimatedMenuItem>();
						StarAnimation3.EnterStage(0.5f, EntranceStyle.FromRight);
						if (starsEarned >= 3) {
							victoryStar3.FillStar();
						}
						victoryStars = new ArrayList();
						victoryStars.Add(victoryStar.gameObject);
						victoryStars.Add(victoryStar2.gameObject);
						victoryStars.Add(victoryStar3.gameObject);
						// The checkmate ribbon joins victoryStars so that WaitingToExitLevel
						// destroys it along with the stars.
						if (checkmateVictory) {
							victoryStars.Add((GameObject)Instantiate(scenarioObjects.CheckmateRibbon));
							AudioUI.Instance.Play(AudioEffectName.HeavySlam);
						}
					} else {
						MusicManager.Instance.FadeOut(1.0f);
						MusicManager.Instance.Play(MusicTrack.Defeat, true, 1.0f);
						ribbon.ShowDefeat();
						// Retry and Quit are placed side by side at the prefab's depth and named
						// so that ButtonTappedWithParameter can find and remove the other button.
						Vector3 ok = scenarioObjects.ButtonOK.transform.position;
						GameObject retryButton = (GameObject)Instantiate(scenarioObjects.ButtonOK, new Vector3(300, 250, ok.z), scenarioObjects.transform.rotation);
						retryButton.GetComponent<ButtonOK>().SetParentObject(gameObject);
						retryButton.GetComponent<ButtonOK>().SetText("Retry");
						retryButton.GetComponent<ButtonOK>().SetParameter("Retry");
						retryButton.name = "ButtonRetry";
						retryButton.GetComponent<AnimatedMenuItem>().EnterStage();
						GameObject quitButton = (GameObject)Instantiate(scenarioObjects.ButtonOK, new Vector3(500, 250, ok.z), scenarioObjects.transform.rotation);
						quitButton.GetComponent<ButtonOK>().SetParentObject(gameObject);
						quitButton.GetComponent<ButtonOK>().SetText("Quit");
						quitButton.GetComponent<ButtonOK>().SetParameter("Quit");
						quitButton.GetComponent<AnimatedMenuItem>().EnterStage();
						quitButton.name = "ButtonQuit";
					}
					AudioUI.Instance.Play(AudioEffectName.Sweep);
				} else {
					// Two-player games finish in OnGUI, whose OK button loads the Title level.
					show2PVictoryGUI = true;
				}
			break;
			case ScenarioState.SkipTurn:
				instructionalMessage = (GameObject)Instantiate(scenarioObjects.SystemMessage);
				instructionalMessage.GetComponent<SystemMessage>().ShowNoMovesLeftForPlayerID(activePlayerID);
			break;
			case ScenarioState.ShowPageOne:
				// Non-tutorial boards that animated their creation skip the intro pages and add
				// pieces at once. Tutorials show the title, the first page and two display pieces
				// until an OK tap enters AddPieces.
				if (!isTutorial && animateBoardCreation) {
					EnterScenarioState(ScenarioState.AddPieces);
				}
				else {
					if (GameObject.Find("TextTitle")) {
						GameObject.Find("TextTitle").GetComponent<AnimatedMenuItem>().EnterStage();
						AudioUI.Instance.Play(AudioEffectName.Sweep);
						if (tutorialPieceType.Equals(PieceType.None)) {
							GameObject.Find("TextTitle").GetComponent<TextTitle>().SetText("Spell: " + tutorialName.ToString());
						}
						else {
							GameObject.Find("TextTitle").GetComponent<TextTitle>().SetText("The " + tutorialPieceType.ToString() + "'s Ability");
						}
					}
					ShowPage(0);
					if (DisplayChessPieceObject != null) {
						lightChessPiece = (GameObject)Instantiate(DisplayChessPieceObject);
						lightChessPiece.GetComponent<ChessPieceDisplay>().ShowLeft();
						darkChessPiece = (GameObject)Instantiate(DisplayChessPieceObject);
						darkChessPiece.GetComponent<ChessPieceDisplay>().ShowRight();
					}
				}
			break;
			case ScenarioState.SpecialMoveCinematic:
			break;
			case ScenarioState.StartGame:
				// Player 1 always moves first, and pending instructional messages are pushed
				// before the first TurnStart.
				activePlayerID = 1;
				Metrics.Instance.StartGameplay();
				foreach (GameObject instruction in GameObject.FindGameObjectsWithTag("Instructions")) {
					instruction.BroadcastMessage("PushMessage", 0, SendMessageOptions.DontRequireReceiver);
				}
				if (!isTutorial) {
					MusicManager.Instance.Play(MusicTrack.GenericBattle, true, 1.0f);
				}
				EnterScenarioState(ScenarioState.TurnStart);
			break;
			case ScenarioState.Surrender:
				instructionalMessage = (GameObject)Instantiate(scenarioObjects.SystemMessage);
				instructionalMessage.GetComponent<SystemMessage>().ShowNoMovesLeftForPlayerID(activePlayerID);
			break;
			case ScenarioState.SurveyQuestion:
			// Spells may already have been destroyed at GameOver.
			if (spells) {
				Destroy(spells.gameObject);
			}
			// The tutorial title is removed before the survey appears.
			if (GameObject.Find("TextTitle")) {
				Destroy(GameObject.Find("TextTitle"));
			}
				GameObject survey = (GameObject)Instantiate(scenarioObjects.SurveyQuestion);
				survey.GetComponent<SurveyQuestion>().ShowQuestionID(surveyQuestionID);
				break;
			case ScenarioState.TurnStart:
				// Works out the opponent of the active player; any ID other than 1 makes player 1
				// the opponent.
				int togglePlayerID = 1;
				if(activePlayerID == 1) {
					togglePlayerID = 2;
				}
				// Every piece except the active player's king gets a fresh move list first,
				// because the attacker search below reads those lists through
				// GetPiecesThatCanCapturePiece.
				ChessPiece king = GetKingForPlayer(activePlayerID);
				foreach (ChessPiece piece in GetAllChessPieces()) {
					if (king) {
						if (!piece.Equals(king)) {
							piece.CreateInitialMoveList();
						}
					}
					else {
						piece.CreateInitialMoveList();
					}
				}
				// active player is modifying its own move list, such that its king will not be at risk
				if (king) {
					// Opponent pieces with a sliding path to the king are collected. Those for
					// which GetEnemyChessPiecesBetweenMeAndXY reports exactly one piece are passed
					// to each non-king piece of the active player. This step is skipped when the
					// scenario lets the king move into check.
					ArrayList potentialSlidingThreats = new ArrayList();
					foreach (ChessPiece piece in GetAllChessPiecesForPlayer(togglePlayerID)) {
						if (piece.HasSlidingPathToXY(king.GetX(), king.GetY())) {
							potentialSlidingThreats.Add(piece);
						}
					}
					ArrayList potentialSlidingThreatsWithClearShots = new ArrayList();
					foreach (ChessPiece potentialThreat in potentialSlidingThreats) {
						if (potentialThreat.GetEnemyChessPiecesBetweenMeAndXY(king.GetX(), king.GetY()).Count == 1) {
							potentialSlidingThreatsWithClearShots.Add(potentialThreat);
						}
					}
					if (potentialSlidingThreatsWithClearShots.Count  > 0 && !allowPlayerKingToMoveIntoCheck) {
						foreach (ChessPiece activeChessPiece in GetAllChessPiecesForPlayer(activePlayerID)) {
							if (!activeChessPiece.pieceType.Equals(PieceType.King)) {
								activeChessPiece.AvoidPuttingOwnKingInCheck(king, potentialSlidingThreatsWithClearShots);
							}
						}
					}
					// If the king is already attacked, each non-king piece of the active player
					// adjusts its list against those attackers through
					// AdjustMoveListToProtectKing.
					ArrayList piecesThatCanCapture = GetChessPiecesThatCanCaptureKingPlayerID(activePlayerID);
					if (piecesThatCanCapture.Count > 0) {
						foreach (ChessPiece activeChessPiece in GetAllChessPiecesForPlayer(activePlayerID)) {
							if (!activeChessPiece.pieceType.Equals(PieceType.King)) {
								activeChessPiece.AdjustMoveListToProtectKing(piecesThatCanCapture, king);
							}
						}
					}
					// The king's own list is built last, after every other list has been built and
					// adjusted.
					king.CreateInitialMoveList();
				}
				// Applies only on player 1 turns outside tutorials, with Execute enabled, one
				// enemy piece left and no button yet. With the default value of 3, the counter
				// goes to 2, then 1, then 0, so the button appears on the third such turn.
				if (!isTutorial && activePlayerID == 1 && isExecuteButtonEnabled && GetAllChessPiecesForPlayer(2).Count == 1 && !executeButton) {
					executeCountdown--;
					if (executeCountdown <= 0) {
						executeButton = ((GameObject)Instantiate(scenarioObjects.ButtonGeneric)).GetComponent<ButtonGeneric>();
						executeButton.SetText("Execute");
						executeButton.SetParameter("Execute");
						executeButton.DestroyOnTap();
						executeButton.SetParentObject(gameObject);
					}
				}
				ScenarioState nextState = ScenarioState.Gameplay;
				// Checkmate is judged only outside tutorials: if the active king is in check and
				// its side has zero legal moves in total, the other player is recorded as winner.
				// A side with no moves that is not in check stays in Gameplay here.
				if (!isTutorial) {
					DetermineIfKingsInCheck();
					if (IsKingInCheck(activePlayerID)) {
						int numberOfPieces = 0;
						int numberOfMoves = 0;
						foreach (ChessPiece checkedPiece in GetAllChessPiecesForPlayer(activePlayerID)) {
							numberOfPieces++;
							numberOfMoves += checkedPiece.GetMoveList().Count;
						}
						if (numberOfMoves == 0) {
							checkmateVictory = true;
							if (activePlayerID == 1) {
								winnerPlayerID = 2;
							}
							else {
								winnerPlayerID = 1;
							}
							nextState = ScenarioState.GameOver;
						}
					}
				}
				// The chosen state is entered last, so its entry actions run only after all move
				// lists are ready.
				EnterScenarioState(nextState);
				break;
			case ScenarioState.WaitingForChangePiece:
				// Opens the piece menu; Update then waits for the chosen piece type to arrive in
				// eventData.
				DeselectAllChessPieces();
				Instantiate(scenarioObjects.ChangePiece);
				break;
			case ScenarioState.WaitingForMove:
				DeselectAllChessPieces();
				foreach (ChessPiece chessPiece in GetAllChessPieces()) {
					ClearLabelsOnObject(chessPiece.gameObject);
				}
				break;
			case ScenarioState.WaitingForSurveyOK:
				GameObject buttonOkSurvey = (GameObject)Instantiate(scenarioObjects.ButtonOK);
				buttonOkSurvey.GetComponent<ButtonOK>().SetParentObject(gameObject);
				buttonOkSurvey.GetComponent<ButtonOK>().SetText("Thanks!");
				buttonOkSurvey.GetComponent<AnimatedMenuItem>().SetOnStagePosition(new Vector3(400, 300, -4.0f));
				buttonOkSurvey.GetComponent<AnimatedMenuItem>().entranceStyle = EntranceStyle.FromBottom;
				buttonOkSurvey.GetComponent<AnimatedMenuItem>().EnterStage();
				break;
			case ScenarioState.WaitingToExitLevel:
				// Animates out whichever end screens exist, found by their clone names. Update
				// leaves this state once no TextTitle clone remains, which happens at once if
				// there never was one.
				if (GameObject.Find("TextTitle(Clone)")) {
					GameObject.Find("TextTitle(Clone)").GetComponent<AnimatedMenuItem>().moveTime = 0.5f;
					GameObject.Find("TextTitle(Clone)").GetComponent<AnimatedMenuItem>().DestroyAfterExit = true;
					GameObject.Find("TextTitle(Clone)").GetComponent<AnimatedMenuItem>().ExitStage();
				}
				if (GameObject.Find("TextCard(Clone)")) {
					GameObject.Find("TextCard(Clone)").GetComponent<AnimatedMenuItem>().moveTime = 0.5f;
					GameObject.Find("TextCard(Clone)").GetComponent<AnimatedMenuItem>().ExitStage();
				}
				// The OK button is looked up among this object's children, where ShowPage parents
				// its button.
				if (transform.Find("ButtonOK(Clone)")) {
					transform.Find("ButtonOK(Clone)").GetComponent<AnimatedMenuItem>().ExitStage();
				}
				// Stars leave through their own Die call; other entries, such as the checkmate
				// ribbon, are destroyed directly.
				foreach (GameObject star in victoryStars) {
					if (star.GetComponent<VictoryStar>()) {
						star.GetComponent<VictoryStar>().Die();
					}
					else {
						Destroy(star);
					}
				}
				break;
		}
	}
	
	void OnGUI() {
		if (show2PVictoryGUI) {
			// The 200 by 30 box sits just above the screen centre with the OK button directly
			// below it. On an 800 by 600 screen the box spans x 300 to 500 and y 270 to 300.
			float boxWidth = 200.0f;
			float boxHeight = 30.0f;
			GUI.Box(new Rect(Screen.width / 2 - boxWidth / 2.0f, Screen.height / 2 - boxHeight , boxWidth, boxHeight),
				"Player " + winnerPlayerID + " Wins!");
			if (GUI.Button(new Rect(Screen.width / 2 - boxWidth / 2.0f, Screen.height / 2 , boxWidth, boxHeight), "OK")) {
				Application.LoadLevel("Title");
			}
		}
		// Debug overlay that labels each piece with its type and player, shows the current state
		// in the top-left corner, and shows board coordinates next to the mouse when it is over a
		// board space.
		if (Profile.Instance.AreDebugOptionsVisible()) {
			float defaultBoxWidth = 100.0f;
			float defaultBoxHeight = 30.0f;
			for (int y = 0; y < sizeY; y++) {
				for (int x = 0; x < sizeX; x++) {
					if (chessPiece[x, y]) {
						Vector2 pos = Camera.main.WorldToScreenPoint(chessPiece[x, y].transform.position);
						pos.x -= defaultBoxWidth * 0.5f;
						// GUI rows count from the top while screen points count from the bottom,
						// so y is flipped. On a 600-pixel screen, a point at y 100 draws at 500,
						// and subtracting half the box height gives 485.
						pos.y = Screen.height - pos.y;
						pos.y -= defaultBoxHeight * 0.5f;
						GUI.Box(new Rect(pos.x, pos.y, defaultBoxWidth, defaultBoxHeight), chessPiece[x, y].pieceType.ToString() + ": " + chessPiece[x, y].playerID.ToString());
					}
				}
			}
			GUI.Box(new Rect(0, 0, defaultBoxWidth * 2.0f, defaultBoxHeight), scenarioState.ToString());
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		    RaycastHit rayHit;
		    // The ray reaches 1000 units, and only colliders tagged BoardSpace that also carry a
		    // BoardSpace component produce a label.
		    if (Physics.Raycast (ray, out rayHit, 1000) && rayHit.collider.gameObject.tag.Equals("BoardSpace") && rayHit.collider.gameObject.GetComponent<BoardSpace>()) {
				Vector2 xyBoard = rayHit.collider.gameObject.GetComponent<BoardSpace>().GetXY();
				Vector2 posScreen = Input.mousePosition;
				posScreen.x -= defaultBoxWidth * 0.5f;
				posScreen.y = Screen.height - posScreen.y;
				posScreen.y -= defaultBoxHeight * 1.5f;
				GUI.Box(new Rect(posScreen.x, posScreen.y, defaultBoxWidth, defaultBoxHeight), xyBoard.x + ", " + xyBoard.y);
			}
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		// Stays true unless the CreateBoard case finds a missing or unfinished space.
		bool allSpacesReady = true;
		// Debug shortcut: pressing W during Gameplay wins at once as player 1, with no stars and
		// no end-of-game metrics.
		if (Profile.Instance.AreDebugOptionsVisible() && Input.GetKeyDown(KeyCode.W) && scenarioState.Equals(ScenarioState.Gameplay)) {
			AutoWinScenario();
		}
		switch (scenarioState) {
			case ScenarioState.AddPieces:
				// Waits until every spawned piece reports ready. It then enables special moves for
				// each flagged PieceType value 1 to 6 on the matching player's pieces, which by
				// now include the boss.
				if (ChessPiecesAreReadyToPlay()) {
					for (int i = 0; i < 6; i++) {
						if (specialAbilityAvailable[0, i]) {
							UpgradePieceTypeForPlayer((PieceType) (i + 1), 1);
						}
						if (specialAbilityAvailable[1, i]) {
							UpgradePieceTypeForPlayer((PieceType) (i + 1), 2);
						}
					}
					// Tutorials skip the intro popups and go straight to TurnStart, while missions
					// start the intro chain.
					if (isTutorial) {
						foreach (GameObject instruction in GameObject.FindGameObjectsWithTag("Instructions")) {
							instruction.BroadcastMessage("PushMessage", 0, SendMessageOptions.DontRequireReceiver);
						}
						EnterScenarioState(ScenarioState.TurnStart);
					}
					else if (isMissionScenario) {
						EnterScenarioState(ScenarioState.IntroHero);
					}
					else {
						Debug.Log("Yo! I have no idea what to do here!");
					}
				}
			break;
			case ScenarioState.BossAbility:
				// Runs the boss ability every frame until it completes. If the boss may still move
				// afterwards, play returns to Gameplay; otherwise the turn ends through
				// MoveCompleted.
				activeBossAbility.OnUpdate();
				if (activeBossAbility.IsComplete()) {
					if (activeBossAbility.CanMoveAfterComplete()) {
						activeBossAbility.Deactivate();
						activeBossAbility = null;
						EnterScenarioState(ScenarioState.Gameplay);
					}
					else {
						activeBossAbility.Deactivate();
						activeBossAbility = null;
						MoveCompleted();
					}
				}
			break;
			case ScenarioState.CastSpell:
				switch (activeSpell) {
					case MagicSpell.Enrage:
						Debug.Log("waiting for enrage");
						// Waits for a player 1 selection event. SetActiveChessPiece raises that
						// event after storing activeChessPiece, so the piece read here is the one
						// just selected.
						if (eventData != null && eventData.pieceEvent.Equals(PieceEvent.Selected) && (eventData.ownedByPlayerID.Equals(1))) {
							if (activeChessPiece.GetMoveList().Count == 0) {
								GameObject instructionalMessage = (GameObject)Instantiate(scenarioObjects.InstructionalMessage);
								instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("That " + activeChessPiece.pieceType.ToString() + " can't move!", 0);
								instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK();
								instructionalMessage.GetComponent<InstructionalMessage>().PushMessage(0);
								activeChessPiece = null;
								spells.RefundSpell(MagicSpell.Enrage);
								DeselectAllChessPieces();
								activeChessPiece = null;
								EnterScenarioState(ScenarioState.Gameplay);
							}
							else {
								activeChessPiece.SetMustMoveThisPiece(true);
								activeChessPiece.SetShakesCameraOnCapture(true);
								StartSpecialMoveCinematic(activeChessPiece, SpecialMoveCinematicType.Enrage);
							}
						}
					break;
					case MagicSpell.Upgrade:
						if (eventData != null && eventData.pieceEvent.Equals(PieceEvent.Selected) && eventData.pieceType.Equals(PieceType.Pawn) && eventData.ownedByPlayerID.Equals(1)) {
							Debug.Log("pawn selected");
							EnterScenarioState(ScenarioState.WaitingForChangePiece);
						}
					break;
				}
			break;
			case ScenarioState.CreateBoard:
				// A missing or not yet ready space clears the flag. The break leaves only the
				// inner loop, but the flag stays false for this frame.
				for (int y = 0; y < sizeY; y++) {
					for (int x = 0; x < sizeX; x++) {
						if (boardSpace[x,y]) {
							if (!boardSpace[x,y].isReadyToPlay) {
								allSpacesReady = false;
								break;
							}
						}
						else {
							allSpacesReady = false;
							break;
						}
					}
				}
				if (allSpacesReady) {
					// All Spaces Ready!
					EnterScenarioState(ScenarioState.ShowPageOne);
				}
			break;
			case ScenarioState.ExecuteIntro:
				if (boardCamera.IsInDefaultState()) {
					EnterScenarioState(ScenarioState.Execute);
				}
			break;
			case ScenarioState.IntroHero:
				if (!GameObject.Find("AboutPiece(Clone)")) {
					EnterScenarioState(ScenarioState.IntroEnemy);
				}
			break;
			case ScenarioState.IntroEnemy:
				if (!GameObject.Find("AboutPiece(Clone)")) {
					EnterScenarioState(ScenarioState.IntroFailCondition);
				}
			break;
			case ScenarioState.IntroFailCondition:
				if (!GameObject.Find("AboutCondition(Clone)")) {
					EnterScenarioState(ScenarioState.IntroWinCondition);
				}
			break;
			case ScenarioState.IntroWinCondition:
				if (!GameObject.Find("AboutCondition(Clone)")) {
					EnterScenarioState(ScenarioState.StartGame);
				}
			break;
			case ScenarioState.GameOver:
				// Time.deltaTime is scaled, so a __TimeScale override also changes this delay.
				waitToShowMissionCompleteUITimer -= Time.deltaTime;
				if (waitToShowMissionCompleteUITimer <= 0.0f) {
					EnterScenarioState(ScenarioState.PostGame);
				}
			break;
			case ScenarioState.Gameplay:
				// The AI moves for player 2 in missions once no piece is animating and half a
				// second of such frames has built up. At 60 frames per second, that is about 30
				// idle frames per move.
				if (activePlayerID == 2 && isMissionScenario && !IsChessPieceMoving() && !__CancelAI) {
					commanderDelayTimer += Time.deltaTime;
					if (commanderDelayTimer >= commanderDelayTime) {
						commanderDelayTimer = 0.0f;
						commander.MovePiece();
					}
				}
			break;
			case ScenarioState.SkipTurn:
				if (!GameObject.Find("SystemMessage(Clone)")) {
					// Assigned directly so that Gameplay's entry actions do not run before
					// MoveCompleted hands the turn to the other player.
					scenarioState = ScenarioState.Gameplay;
					MoveCompleted();
				}
			break;
			case ScenarioState.SpecialMoveCinematic:
				// When the cinematic ends, selection is unblocked, the hidden objects return and
				// the camera snaps back. Then a pending boss ability runs, a still-selected piece
				// is reselected without rerunning Gameplay entry, or a new turn starts.
				specialMoveCinematic.Process();
				if (specialMoveCinematic.IsComplete()) {
					SetBlockChessPieceSelection(false);
					foreach(GameObject btn in activeButtons) {
						btn.SetActive(true);
					}
					boardCamera.SnapToGameCamera();
					Destroy(specialMoveCinematic.gameObject);
					if (activeBossAbility) {
						EnterScenarioState(ScenarioState.BossAbility);
					}
					else if (activeChessPiece) {
						activeChessPiece.Select();
						scenarioState = ScenarioState.Gameplay;
					}
					else {
						EnterScenarioState(ScenarioState.TurnStart);
					}
				}
			break;
			case ScenarioState.Surrender:
				if(!GameObject.Find("SystemMessage(Clone)")) {
					// Surrender ends with player 1 as winner, whichever player had no moves.
					winnerPlayerID = 1;
					EnterScenarioState(ScenarioState.GameOver);
				}
			break;
			case ScenarioState.WaitingForAboutWindow:
				if (!GameObject.Find("AboutCondition(Clone)")) {
					// Assigned directly, so Gameplay's entry actions do not run again.
					scenarioState = ScenarioState.Gameplay;
				}
			break;
			case ScenarioState.WaitingForChangePiece:
				// A chosen type replaces the active piece: the square is cleared and the old
				// object destroyed, then a player 1 piece of that type is queued through AddPiece,
				// spawned without dropping, given a move list and shown with the Upgrade
				// cinematic.
				if (eventData != null) {
					GameObject.Find("ChangePiece(Clone)").GetComponent<ChangePiece>().CloseMenu();
					int pieceX = activeChessPiece.GetX();
					int pieceY = activeChessPiece.GetY();
					ClearSpaceAtXY(pieceX, pieceY);
					Destroy(activeChessPiece.gameObject);
					ScenarioPiece newScenarioPiece = AddPiece(eventData.pieceType, pieceX, pieceY, 1);
					chessPiece[pieceX, pieceY] = newScenarioPiece.Spawn(scenarioObjects, this.originX, this.originY, false);
					chessPiece[pieceX, pieceY].CreateInitialMoveList();
					StartSpecialMoveCinematic(chessPiece[pieceX, pieceY], SpecialMoveCinematicType.Upgrade);
				}
				else if (!GameObject.Find("ChangePiece(Clone)")) {
					spells.RefundSpell(activeSpell);
					activeSpell = MagicSpell.None;
					scenarioState = ScenarioState.Gameplay;
				}
			break;
			case ScenarioState.WaitingForMove:
			break;
			case ScenarioState.WaitingForSurveyOK:
				surveyOKWaitTimer -= Time.deltaTime;
				if (surveyOKWaitTimer <= 0) {
					EnterScenarioState(ScenarioState.ExitLevel);
				}
			break;
			case ScenarioState.WaitingForNewPiecesToDrop:
				if (ChessPiecesAreReadyToPlay()) {
					EnterScenarioState(ScenarioState.TurnStart);
				}
			break;
			case ScenarioState.WaitingToExitLevel:
				if (!GameObject.Find("TextTitle(Clone)")) {
					if (surveyQuestionID >= 0 && !Profile.Instance.IsSurveyQuestionAnswered(surveyQuestionID)) {
						EnterScenarioState(ScenarioState.SurveyQuestion);
					}
					else {
						EnterScenarioState(ScenarioState.ExitLevel);
					}
				}
				break;
		}
		// Events raised before this pass are consumed here, so no event is acted on by two
		// Updates.
		eventData = null;
	}
	
	// Private Methods
	private void CreateBoard() {
		boardSpace = new BoardSpace[sizeX, sizeY];
		// Centres the board on the world origin with one unit per square. For sizeX 8, originX is
		// -3.5, so the columns sit at x -3.5 to 3.5.
		originX = (sizeX / -2.0f) + 0.5f;
		originY = (sizeY / -2.0f) + 0.5f;
		// Non-mission scenarios, tutorials included, animate space creation. This flag also makes
		// ShowPageOne skip the intro pages outside tutorials and makes CreatePieces drop the
		// pieces in.
		if (!isMissionScenario) {
			animateBoardCreation = true;
		}
		for (int j = 0; j < sizeY; j++) {
			for (int i = 0; i < sizeX; i++) {
				// High spaces take their y from the HighSpace prefab and skip SetHeight; normal
				// spaces start at y -1 and then receive boardSpaceHeight.
				if (IsBoardSpaceHigh(i, j)) {
					GameObject highSpace = (GameObject)Instantiate(HighSpace, new Vector3(originX + i, HighSpace.transform.position.y, originY + j), HighSpace.transform.rotation);
					highSpace.transform.parent = transform;
					boardSpace[i, j] = highSpace.GetComponent<BoardSpace>();
					boardSpace[i, j].SetXY(i, j, animateBoardCreation);
					boardSpace[i, j].gameObject.renderer.enabled = showBoardPieces;
					continue;
				}
				GameObject normalSpace = (GameObject)Instantiate(scenarioObjects.BoardSpace, new Vector3(originX + i, -1.0f, originY + j), scenarioObjects.BoardSpace.transform.rotation);
				normalSpace.transform.parent = transform;
				boardSpace[i, j] = normalSpace.GetComponent<BoardSpace>();
				boardSpace[i, j].SetXY(i, j, animateBoardCreation);
				boardSpace[i, j].gameObject.renderer.enabled = showBoardPieces;
				boardSpace[i, j].SetHeight(boardSpaceHeight);
			}
		}
	}
	
	// Public Methods
	protected ScenarioPiece AddPiece(PieceType pieceType, int x, int y, int playerID, PieceEffect pieceEffect) {
		// Only queues a definition; nothing appears on the board until CreatePieces or an explicit
		// Spawn. Each call adds a line such as Player 1: Pawn starts at 3,1 to moveLog.
		ScenarioPiece scenarioPiece = ScriptableObject.CreateInstance<ScenarioPiece>();
		scenarioPiece.Set(playerID, pieceType, x, y, pieceEffect);
		scenarioPieces.Add(scenarioPiece);
		moveLog += "Player " + playerID + ": " + pieceType.ToString() + " starts at " + x + "," + y + "\n";
		return scenarioPiece;
	}
	
	protected ScenarioPiece AddPiece (PieceType pieceType, int x, int y, int playerID) {
		return AddPiece(pieceType, x, y, playerID, PieceEffect.None);
	}
	
	protected void CreatePieces(int playerID) {
		// Spawns the queued definitions of one player into the grid and counts each one as a
		// starting piece. A later definition on the same square overwrites the grid entry.
		foreach (ScenarioPiece scenarioPiece in scenarioPieces) {
			if (scenarioPiece.playerID == playerID) {
				bool dropDown = false;
				// Pieces drop onto the board in tutorials and animated boards and are ready once
				// they land. Otherwise they are ready at once.
				if (isTutorial || animateBoardCreation) {
					dropDown = true;
				}
				chessPiece[scenarioPiece.x, scenarioPiece.y] = scenarioPiece.Spawn (scenarioObjects, originX, originY, dropDown);
				Metrics.Instance.AddStartingPiece(playerID);
				// With dropEnemyPiecesFirst set, player 1 pieces are told to wait for a signal
				// before dropping.
				if (dropEnemyPiecesFirst && playerID == 1) {
					chessPiece[scenarioPiece.x, scenarioPiece.y].WaitForSignalToDrop();
				}
			}
		}
	}

	public void DeselectAllChessPieces() {
		for (int y = 0; y < sizeY; y++) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece[x, y]) {
					chessPiece[x, y].Deselect();
				}
			}
		}
	}
	
	public void DebugDimAll() {
		for (int y = 0; y < sizeY; y++) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece[x, y]) {
					chessPiece[x, y].DebugDim();
				}
			}
		}
	}	
	
	/// <summary>
	/// Ends the current move, and only player 1 moves are counted in Metrics for the star rating.
	/// Tutorials check IsTutorialComplete instead of CheckForGameEndingEvent and keep the same
	/// active player. Other scenarios either end the game or switch players.
	/// </summary>
	public void MoveCompleted() {
		eventData = null;
		DeselectAllChessPieces();
		if (activePlayerID == 1) {
			Metrics.Instance.AddPlayerMove();
		}
		if (isTutorial) {
			if (IsTutorialComplete()) {
				EnterScenarioState(ScenarioState.PostGame);
			}
			// this piece cast enrage, and will have another turn immediately
			else if (activeSpell.Equals(MagicSpell.Enrage)) {
				Debug.Log("FIXME: Enrage should go through regular Turn Start function");
				activeSpell = MagicSpell.None;
				activeChessPiece.CreateInitialMoveList();
				activeChessPiece.Select();
				activeChessPiece.SetMustMoveThisPiece(true);
				activeChessPiece.SetShakesCameraOnCapture(true);
				EnterScenarioState(ScenarioState.Gameplay);
			}
			else {
				// Clears per-move effects from every piece and drops any forced selection and
				// special-move piece before the next TurnStart.
				foreach (ChessPiece chessPiece in GetAllChessPieces()) {
					chessPiece.ClearParticles();
					chessPiece.SetShakesCameraOnCapture(false);
				}
				forcedSelection = null;
				if (activeChessPiece) {
					activeChessPiece.SetMustMoveThisPiece(false);
					activeChessPiece.SetShakesCameraOnCapture(false);
				}
				activeChessPiece = null;
				ClearSpecialMoveChessPiece();
				EnterScenarioState(ScenarioState.TurnStart);
			}
		}
		else if (!CheckForGameEndingEvent()) {
			// this piece cast enrage, and will have another turn immediately
			if (activeSpell.Equals(MagicSpell.Enrage)) {
				Debug.Log("FIXME: Enrage should go through regular Turn Start function");
				activeSpell = MagicSpell.None;
				activeChessPiece.CreateInitialMoveList();
				activeChessPiece.Select();
				activeChessPiece.SetMustMoveThisPiece(true);
				activeChessPiece.SetShakesCameraOnCapture(true);
				EnterScenarioState(ScenarioState.Gameplay);
			}
			else {
				foreach (ChessPiece chessPiece in GetAllChessPieces()) {
					chessPiece.ClearParticles();
					chessPiece.SetShakesCameraOnCapture(false);
				}
				forcedSelection = null;
				if (activeChessPiece) {
					activeChessPiece.SetMustMoveThisPiece(false);
					activeChessPiece.SetShakesCameraOnCapture(false);
				}
				activeChessPiece = null;
				ClearSpecialMoveChessPiece();
				// Handing the turn to player 2 can detach the main camera and move it to the
				// custom capture pose.
				if (activePlayerID == 1) {
					activePlayerID = 2;
					if (__UseCustomCaptureCamera) {
						Camera.main.transform.parent = null;
						Camera.main.transform.position = customCapturePostion;
						Camera.main.transform.rotation = Quaternion.Euler(customCaptureRotation);
						Camera.main.fieldOfView = customCaptureFOV;
					}
				}
				else {
					activePlayerID = 1;
				}
				
				EnterScenarioState(ScenarioState.TurnStart);
			}
		}
	}
	
	public void SkipTurn() {
		MoveCompleted();
	}

	/// <summary>
	/// Every capture gives one point of spell energy while the UI is shown, whichever side lost the
	/// piece; Metrics is told which player lost it.
	/// </summary>
	public void PieceCaptured(PieceType piece, int playerID) {
		if (!__HideUI && spells) {
			spells.ModifyEnergy(1);
		}
		Metrics.Instance.RemovePiece(playerID);
	}
	
	/// <summary>
	/// Enables the special move on every current piece of that type owned by the player.
	/// </summary>
	public void UpgradePieceTypeForPlayer(PieceType pieceType, int playerID) {
		for (int y = 0; y < sizeY; y++) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece[x, y] && chessPiece[x, y].pieceType.Equals(pieceType) && chessPiece[x, y].playerID.Equals(playerID)) {
					chessPiece[x, y].SetCanUseSpecialMove(true);
				}
			}
		}
	}

	public void ShowNoMovesLeft() {
		EnterScenarioState(ScenarioState.Surrender);
	}
	
	/// <summary>
	/// Does nothing if no piece is selected. Otherwise it sets WaitingForAboutWindow directly,
	/// without entry actions, and shows help for the selected piece.
	/// </summary>
	public void ShowHelpForSelectedPiece() {
		if (activeChessPiece != null) {
			scenarioState = ScenarioState.WaitingForAboutWindow;
			GameObject aboutPiece = (GameObject)Instantiate(scenarioObjects.AboutPiece);
			aboutPiece.GetComponent<AboutPiece>().ShowHelpForChessPiece(activeChessPiece);
			DeselectAllChessPieces();
		}
	}
	
	/// <summary>
	/// Spells are accepted in Gameplay on player 1's turn, or in any state during a tutorial.
	/// Instructional messages hear the spell before its state is entered.
	/// </summary>
	public void CastSpell(MagicSpell magicSpell) {
		if (scenarioState.Equals(ScenarioState.Gameplay) && activePlayerID == 1) {
			BroadcastEventToInstructionalMessages(magicSpell);
			activeSpell = magicSpell;
			EnterScenarioState(ScenarioState.CastSpell);
		}
		else if (isTutorial) {
			BroadcastEventToInstructionalMessages(magicSpell);
			activeSpell = magicSpell;
			EnterScenarioState(ScenarioState.CastSpell);
		}
	}
	
	/// <summary>
	/// Each broadcast overload replaces eventData with a fresh event, which Update reads on its
	/// next pass, and sends it to every object tagged Instructions; receivers without HearEvent are
	/// skipped.
	/// </summary>
	public void BroadcastEventToInstructionalMessages(MagicSpell magicSpell) {
		eventData = new PieceEventData();
		eventData.magicSpell = magicSpell;
		foreach (GameObject instruction in GameObject.FindGameObjectsWithTag("Instructions")) {
			instruction.BroadcastMessage("HearEvent", eventData, SendMessageOptions.DontRequireReceiver);								
		}
	}
	
	public void BroadcastEventToInstructionalMessages(ChessPiece chessPiece, PieceEvent pieceEvent, int ownedByPlayerID) {
		eventData = new PieceEventData();
		eventData.chessPiece = chessPiece;
		eventData.pieceType = chessPiece.pieceType;
		eventData.pieceEvent = pieceEvent;
		eventData.ownedByPlayerID = ownedByPlayerID;
		foreach (GameObject instruction in GameObject.FindGameObjectsWithTag("Instructions")) {
			instruction.BroadcastMessage("HearEvent", eventData, SendMessageOptions.DontRequireReceiver);								
		}		
	}
	
	public void CreateGenericEvent(PieceType pieceType, PieceEvent pieceEvent) {
		eventData = new PieceEventData();
		eventData.pieceType = pieceType;
		eventData.pieceEvent = pieceEvent;
		foreach (GameObject instruction in GameObject.FindGameObjectsWithTag("Instructions")) {
			instruction.BroadcastMessage("HearEvent", eventData, SendMessageOptions.DontRequireReceiver);								
		}		
	}
	
	/// <summary>
	/// An ability with a casting cinematic reaches the BossAbility state when the cinematic
	/// completes, because activeBossAbility is already set. Others enter that state at once.
	/// </summary>
	public void ActivateBossAbility(BossAbility bossAbility) {
		activeBossAbility = bossAbility;
		if (activeBossAbility.HasCastingCinematic()) {
			StartSpecialMoveCinematic(bossAbility.gameObject.GetComponent<ChessPiece>(), bossAbility.GetSpecialMoveCinematicType());
		}
		else {
			EnterScenarioState(ScenarioState.BossAbility);
		}
	}
	
	// Getters

	public SceneName GetSceneName() {
		return CurrentSceneName;
	}
	
	public int GetActivePlayerID() {
		return activePlayerID;
	}
	
	public ChessPiece GetSpecialMovePiece() {
		return specialMoveChessPiece;
	}
	
	public int GetSizeX() {
		return sizeX;
	}
	
	public int GetSizeY() {
		return sizeY;
	}

	public BoardSpace[,] GetBoardSpaces() {
		return boardSpace;
	}
	
	/// <summary>
	/// Off-board coordinates return null instead of indexing outside the grid.
	/// </summary>
	public ChessPiece GetPieceAtXY(int x, int y) {
		if (x < 0 || x >= sizeX) {
			return null;
		}
		if (y < 0 || y >= sizeY) {
			return null;
		}
		if (chessPiece[x, y]) {
			return chessPiece[x, y];
		}
		return null;
	}
	
	/// <summary>
	/// Scans every other piece's current move list and adds a piece once per move that captures the
	/// target, so the same piece can appear more than once. The results reflect the lists built at
	/// the last TurnStart.
	/// </summary>
	public ArrayList GetPiecesThatCanCapturePiece(ChessPiece targetPiece) {
		ArrayList canCapturePieces = new ArrayList();
		foreach (ChessPiece chessPiece in GetAllChessPieces()) {
			if (!chessPiece.Equals(targetPiece)) {
				foreach (PotentialMove move in chessPiece.GetMoveList()) {
					if (move.pieceToCapture != null && move.pieceToCapture.Equals(targetPiece)) {
						canCapturePieces.Add(chessPiece);
					}
				}
			}
		}
		return canCapturePieces;
	}
	
	/// <summary>
	/// Uses each piece's CanCaptureXY and includes pieces of both players.
	/// </summary>
	public ArrayList GetPiecesThatCanCaptureXY(int targetX, int targetY) {
		ArrayList canCapturePieces = new ArrayList();
		foreach (ChessPiece chessPiece in GetAllChessPieces()) {
			if (chessPiece.CanCaptureXY(targetX, targetY)) {
				canCapturePieces.Add(chessPiece);
			}
		}
		return canCapturePieces;
	}
	
	public ArrayList GetPiecesThatCouldCaptureEnemyAtXY (int boardX, int boardY) {
		ArrayList canCapturePieces = new ArrayList();
		foreach (ChessPiece chessPiece in GetAllChessPieces()) {
			if (chessPiece.CouldCaptureEnemyAtXY(boardX, boardY)) {
				canCapturePieces.Add(chessPiece);
			}
		}
		return canCapturePieces;
	}
	
	/// <summary>
	/// Same as GetPiecesThatCanCaptureXY, keeping only pieces owned by playerID.
	/// </summary>
	public ArrayList GetPiecesOwnedByPlayerThatCanCaptureXY(int playerID, int targetX, int targetY) {
		ArrayList canCapturePieces = new ArrayList();
		foreach (ChessPiece chessPiece in GetAllChessPieces()) {
			if (chessPiece.CanCaptureXY(targetX, targetY) && chessPiece.playerID.Equals(playerID)) {
				canCapturePieces.Add(chessPiece);
			}
		}
		return canCapturePieces;
	}
	
	public ChessPiece GetQueenForPlayer(int playerID) {
		for (int y = 0; y < sizeY; y++) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece [x, y] && chessPiece[x, y].pieceType.Equals(PieceType.Queen) && chessPiece[x, y].playerID.Equals(playerID)) {
					return chessPiece[x, y];
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first match in row-major order, or null when the player has no king, a case that
	/// TurnStart and CheckForGameEndingEvent handle.
	/// </summary>
	public ChessPiece GetKingForPlayer(int playerID) {
		for (int y = 0; y < sizeY; y++) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece [x, y] && chessPiece[x, y].pieceType.Equals(PieceType.King) && chessPiece[x, y].playerID.Equals(playerID)) {
					return chessPiece[x, y];
				}
			}
		}
		return null;
	}
	
	public ArrayList GetPiecesForPlayer(PieceType pieceType, int playerID) {
		ArrayList playerPiecesOfType = new ArrayList();
		for (int y = 0; y < sizeY; y++) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece [x, y] && chessPiece[x, y].pieceType.Equals(pieceType) && chessPiece[x, y].playerID.Equals(playerID)) {
					playerPiecesOfType.Add(chessPiece[x, y]);
				}
			}
		}
		return playerPiecesOfType;
	}
	
	/// <summary>
	/// Gives the same result and order as GetAllPiecesForPlayer, built by filtering
	/// GetAllChessPieces.
	/// </summary>
	public ArrayList GetAllChessPiecesForPlayer(int playerID) {
		ArrayList allPiecesForPlayer = new ArrayList();
		foreach (ChessPiece cp in GetAllChessPieces()) {
			if (cp.playerID.Equals(playerID)) {
				allPiecesForPlayer.Add(cp);
			}
		}
		return allPiecesForPlayer;
	}
	
	public ArrayList GetAllPiecesForPlayer(int playerID) {
		ArrayList playerPieces = new ArrayList();
		for (int y = 0; y < sizeY; y++) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece [x, y] && chessPiece[x, y].playerID.Equals(playerID)) {
					playerPieces.Add(chessPiece[x, y]);
				}
			}
		}
		return playerPieces;
	}
	
	/// <summary>
	/// Row-major order with y outer and x inner, so element 0 is the leftmost piece on the lowest
	/// occupied row.
	/// </summary>
	public ArrayList GetAllChessPieces() {
		ArrayList playerPieces = new ArrayList();
		for (int y = 0; y < sizeY; y++) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece [x, y]) {
					playerPieces.Add(chessPiece[x, y]);
				}
			}
		}
		return playerPieces;
	}
	
	public bool IsTutorial() {
		return isTutorial;
	}
	
	/// <summary>
	/// Returns the first player 2 piece of type Boss, or null.
	/// </summary>
	public ChessPiece GetBossPiece() {
		ChessPiece bossPiece = null;
		foreach (ChessPiece chessPiece in GetAllChessPiecesForPlayer(2)) {
			if (chessPiece.pieceType.Equals(PieceType.Boss)) {
				bossPiece = chessPiece;
				break;
			}
		}
		return bossPiece;
	}
	
	public MagicSpell GetActiveSpell() {
		return activeSpell;
	}
	
	/// <summary>
	/// World position of square 0,0 at height 0.
	/// </summary>
	public Vector3 GetOrigin() {
		return new Vector3(originX, 0.0f, originY);
	}

	// Setters
	
	public void SetSpecialAbilityAvailable(int playerID, PieceType pieceType, bool newValue) {
		// Player 1 and 2 map to rows 0 and 1, and PieceType values 1 to 6 map to columns 0 to 5;
		// any other value falls outside the 2 by 6 array.
		int playerIndex = playerID - 1;
		int pieceIndex = (int) pieceType - 1;
		specialAbilityAvailable[playerIndex, pieceIndex] = newValue;
	}

	public void SetActiveChessPiece(ChessPiece activeChessPiece) {
		// The piece is stored before the broadcast, so handlers of the Selected event read the new
		// piece.
		this.activeChessPiece = activeChessPiece;
		BroadcastEventToInstructionalMessages(activeChessPiece, PieceEvent.Selected, activeChessPiece.playerID);
	}
	
	public void ClearActiveChessPiece() {
		// Expects a selected piece, and also releases its must-move flag.
		activeChessPiece.SetMustMoveThisPiece(false);
		activeChessPiece = null;
	}
	
	public void SpecialMoveActivatedForChessPiece(ChessPiece specialMoveChessPiece) {
		this.specialMoveChessPiece = specialMoveChessPiece;
	}
	
	public void ClearSpecialMoveChessPiece() {
		specialMoveChessPiece = null;
	}
	
	public void ClearSpaceAtXY (int x, int y) {
		if (chessPiece[x, y]) {
			chessPiece[x, y] = null;
		}
	}
	
	public void SetPieceAtXY(ChessPiece newPiece, int x, int y) {
		chessPiece[x, y] = newPiece;
	}
	
	/// <summary>
	/// Afterwards CanSelectPiece defers to forcedSelection.IsValidSelection, and an arrow is placed
	/// over each current piece of that type and owner.
	/// </summary>
	public void ForceSelection(PieceType pieceType, int playerID) {
		forcedSelection = new ForcedSelection();
		forcedSelection.pieceType = pieceType;
		forcedSelection.ownedByPlayerID = playerID;
		foreach (ChessPiece piece in GetAllChessPiecesForPlayer(playerID)) {
			if (piece.pieceType.Equals(pieceType)) {
				IndicatorArrowOnObject(piece.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Also records a square and points an arrow at it through IndicatorArrowOnXY, which expects a
	/// piece on that square.
	/// </summary>
	public void ForceSelection(PieceType pieceType, int playerID, int boardX, int boardY) {
		forcedSelection = new ForcedSelection();
		forcedSelection.pieceType = pieceType;
		forcedSelection.ownedByPlayerID = playerID;
		forcedSelection.boardX = boardX;
		forcedSelection.boardY = boardY;
		IndicatorArrowOnXY(boardX, boardY);
	}
	
	public void ClearForcedSelection() {
		forcedSelection = null;
	}
	
	public void SetBlockChessPieceSelection (bool blockChessPieceSelection) {
		this.blockChessPieceSelection = blockChessPieceSelection;
	}
	
	// Helpers
	public void IndicatorArrowOnXY(int x, int y) {
		// Expects a piece at x, y; GetPieceAtXY returns null for empty or off-board squares.
		IndicatorArrowOnObject(GetPieceAtXY(x, y).gameObject);
	}
	
	public void IndicatorArrowOnObject(GameObject targetObject) {
		GameObject indicatorArrow = (GameObject)Instantiate(scenarioObjects.IndicatorArrow);
		indicatorArrow.GetComponent<IndicatorArrow>().PointAtGameObjectInScene(targetObject);
	}
	
	/// <summary>
	/// Off-board squares count as not open.
	/// </summary>
	public bool IsSpaceOpenAtXY(int x, int y) {
		if (x < 0 || x >= sizeX) {
			return false;
		}
		if (y < 0 || y >= sizeY) {
			return false;
		}
		if (chessPiece[x, y]) {
			return false;
		}
		return true;
	}
	
	public bool CanSelectPiece(ChessPiece chessPiece) {
		// In tutorials, any piece is selectable unless a forced selection is set. Elsewhere,
		// selection needs Gameplay or CastSpell and no forced selection. While the active piece
		// must move, enemy pieces stay selectable but own pieces only if linked to it. A blocked
		// selection overrides everything.
		bool canSelect = false;
		if (isTutorial) {
			if (forcedSelection == null) {
				canSelect = true;
			}
			else {
				canSelect = forcedSelection.IsValidSelection(chessPiece);
			}
		}
		else {
			if (forcedSelection == null) {
				if (scenarioState.Equals(ScenarioState.Gameplay) || scenarioState.Equals(ScenarioState.CastSpell)) {
					if (activeChessPiece) {
						if (activeChessPiece.MustMoveThisPiece()) {
							if (chessPiece.playerID != activeChessPiece.playerID) {
								canSelect = true;
							}
							else {
							  canSelect = chessPiece.IsLinkedWithChessPiece(activeChessPiece);
							}
						}
						else {
							canSelect = true;
						}
					}
					else {
						canSelect = true;
					}
				}
			}
			else {
				canSelect = forcedSelection.IsValidSelection(chessPiece);
			}
		}
		if (blockChessPieceSelection) {
			canSelect = false;
		}
		return canSelect;
	}
	
	/// <summary>
	/// Uses the same index mapping as SetSpecialAbilityAvailable.
	/// </summary>
	public bool IsSpecialAbilityAvailable(int playerID, PieceType pieceType) {
		int playerIndex = playerID - 1;
		int pieceIndex = (int) pieceType - 1;
		return specialAbilityAvailable[playerIndex, pieceIndex];
	}
	
	/// <summary>
	/// With the CaptureKing condition the tutorial is won once player 2 has no king; otherwise it
	/// is won once player 2 has no pieces at all.
	/// </summary>
	public bool IsTutorialComplete() {
		bool success = false;
		if (specialWinCondition.Equals(SpecialWinCondition.CaptureKing)) {
			ChessPiece enemyKing = GetKingForPlayer(2);
			if (enemyKing == null) {
				success = true;
			}
		}
		else if (GetAllChessPiecesForPlayer(2).Count == 0) {
			success = true;
		}
		else {
			Debug.Log(GetAllChessPiecesForPlayer(2).Count + " pieces remaining");
		}
		return success;
	}
	
	/// <summary>
	/// Empty when the player has no king.
	/// </summary>
	public ArrayList GetChessPiecesThatCanCaptureKingPlayerID(int id) {
		ArrayList piecesThatCanCaptureKing = new ArrayList();
		ChessPiece king = GetKingForPlayer(id);
		if (king != null) {
			piecesThatCanCaptureKing = GetPiecesThatCanCapturePiece(king);
		}
		return piecesThatCanCaptureKing;
	}
	
	/// <summary>
	/// Checks in order: no enemy pieces, so player 1 wins; then player 1 has lost its king in a
	/// scenario that starts with one, so player 2 wins; then the special win condition if there is
	/// still no winner; then the HomeRow fail condition. Each hit sets the winner and enters
	/// GameOver, and the result tells MoveCompleted not to start a new turn.
	/// </summary>
	public bool CheckForGameEndingEvent() {
		bool gameOver = false;
		ChessPiece player1King = GetKingForPlayer(1);
		int enemyPieceCount = 0;
		for (int y = 0; y < sizeY; y++) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece[x, y] && chessPiece[x, y].playerID == 2) {
					enemyPieceCount++;
				}
			}
		}
		if (enemyPieceCount == 0) {
			winnerPlayerID = 1;
			gameOver = true;
			EnterScenarioState(ScenarioState.GameOver);
		}
		else if (player1King == null && !player1StartsWithNoKing) {
			winnerPlayerID = 2;
			Debug.Log("Loss: No more king");
			gameOver = true;
			EnterScenarioState(ScenarioState.GameOver);
		}
		if (winnerPlayerID == 0) {
			switch (specialWinCondition) {
				case SpecialWinCondition.CaptureKing:
					ChessPiece player2King = GetKingForPlayer(2);
					if (player2King == null) {
						winnerPlayerID = 1;
						gameOver = true;
						EnterScenarioState(ScenarioState.GameOver);
					}
					break;
				case SpecialWinCondition.ReachHomeRow:
					// Player 1 wins when its king stands on the last row, which is y 7 when sizeY
					// is 8.
					if (player1King && player1King.GetY() == sizeY - 1) {
						winnerPlayerID = 1;
						gameOver = true;
						EnterScenarioState(ScenarioState.GameOver);
					}
					break;
			}
		}
		
		// Any player 2 piece on row 0 makes player 2 the winner.
		if (specialFailCondition.Equals(SpecialFailCondition.HomeRow)) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece[x, 0] && chessPiece[x, 0].playerID == 2) {
					Debug.Log("Loss: HomeRow");
					winnerPlayerID = 2;
					gameOver = true;
					EnterScenarioState(ScenarioState.GameOver);
				}
			}
		}
		return gameOver;
	}
	
	/// <summary>
	/// Gates the AI in Gameplay so the Commander waits until no piece is moving.
	/// </summary>
	public bool IsChessPieceMoving() {
		for (int y = 0; y < sizeY; y++) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece[x, y] && chessPiece[x, y].IsMoving()) {
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Empty squares are ignored, so a grid with no pieces counts as ready.
	/// </summary>
	public bool ChessPiecesAreReadyToPlay() {
		for (int y = 0; y < sizeY; y++) {
			for (int x = 0; x < sizeX; x++) {
				if (chessPiece[x, y] && !chessPiece[x, y].isReadyToPlay) {
					return false;
				}
			}
		}
		return true;
	}
	
	public bool IsForcedSelectionEnabled() {
		if (forcedSelection == null) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// In tutorials only player 1 may move, limited to tutorialPieceType unless it is None; outside
	/// tutorials any piece of the active player may move.
	/// </summary>
	public bool CanMovePiece(ChessPiece piece) {
		if (isTutorial) {
			if (tutorialPieceType.Equals(PieceType.None) && piece.playerID.Equals(1)) {
				return true;
			}
			else if (piece.pieceType.Equals(tutorialPieceType) && piece.playerID.Equals(1)) {
				return true;
			}
			else {
				return false;
			}
		}
		else if (piece.playerID == activePlayerID) {
			return true;
		}
		else {
			return false;
		}
	}
	
	public bool IsChessPieceSelectionBlocked() {
		return blockChessPieceSelection;
	}
	
	/// <summary>
	/// Shows one entry of pageStrings as a card with an OK button parented under this object, and
	/// both destroy themselves after exiting. pageNumber must lie within pageStrings.
	/// </summary>
	private void ShowPage(int pageNumber) {
		GameObject textObject;
		textObject = (GameObject)Instantiate(scenarioObjects.TextCard, new Vector3(400, 300, -3.0f), scenarioObjects.TextCard.transform.rotation);
		textObject.GetComponent<TextCard>().SetText(pageStrings[pageNumber]);
		pageAnimation = textObject.GetComponent<AnimatedMenuItem>();
		pageAnimation.DestroyAfterExit = true;
		pageAnimation.EnterStage();
		GameObject buttonObject;
		if (pageNumber < pageStrings.Length - 1) {
			buttonObject = (GameObject)Instantiate(scenarioObjects.ButtonOK, new Vector3(400, 140, -5.0f), scenarioObjects.ButtonOK.transform.rotation);
		}
		else {
			buttonObject = (GameObject)Instantiate(scenarioObjects.ButtonOK, new Vector3(400, 140, -5.0f), scenarioObjects.ButtonOK.transform.rotation);
		}
		buttonObject.transform.parent = transform;
		buttonAnimation = buttonObject.GetComponent<AnimatedMenuItem>();
		buttonAnimation.DestroyAfterExit = true;
		buttonAnimation.EnterStage();
	}
	
	public void ButtonOKTapped() {
		ButtonTappedWithParameter(string.Empty);
	}
	
	public void ButtonOKTappedWithParameter(string parameter) {
		ButtonTappedWithParameter(parameter);
	}
	
	/// <summary>
	/// Any tap first animates out the current page and its button, the page at double speed, and
	/// then acts according to the current state. In other states the tap only closes the page.
	/// </summary>
	public void ButtonTappedWithParameter(string parameter) {
		if (pageAnimation) {
			pageAnimation.moveTime *= 0.5f;
			pageAnimation.ExitStage();
		}
		if (buttonAnimation) {
			buttonAnimation.ExitStage();
		}
		switch (scenarioState) {
			case ScenarioState.Gameplay:
				if (parameter.Equals("Execute")) {
					EnterScenarioState(ScenarioState.ExecuteIntro);
				}
			break;
			case ScenarioState.ShowPageOne:
				EnterScenarioState(ScenarioState.AddPieces);
			break;
			case ScenarioState.PostGame:
				if (parameter == string.Empty) {
					EnterScenarioState(ScenarioState.WaitingToExitLevel);
				}
				// Retry reloads the current level and Quit loads the profile's menu; either one
				// removes the other button and the result screens.
				if (parameter == "Retry") {
					Application.LoadLevel(Application.loadedLevelName);
					if (GameObject.Find("ButtonQuit")) {
						Destroy(GameObject.Find("ButtonQuit"));
					}
				}
				if (parameter == "Quit") {
					Application.LoadLevel(Profile.Instance.GetMenuForCurrentLevel());
					if (GameObject.Find("ButtonRetry")) {
						Destroy(GameObject.Find("ButtonRetry"));
					}
				}
				if (GameObject.Find("ScenarioCompleteRibbon(Clone)")) {
					Destroy(GameObject.Find("ScenarioCompleteRibbon(Clone)"));
				}
				if (GameObject.Find("VictoryCard(Clone)")) {
					Destroy(GameObject.Find("VictoryCard(Clone)"));
				}
			break;
			case ScenarioState.WaitingForSurveyOK:
				EnterScenarioState(ScenarioState.ExitLevel);
				break;
			case ScenarioState.SurveyQuestion:
				EnterScenarioState(ScenarioState.WaitingForSurveyOK);
				break;
		}
	}
	
	public void PopInstructionalMessage() {
		instructionalMessagesRemaining--;
	}
	
	/// <summary>
	/// Maps the cinematic type to a prefab, and unmapped types are logged without changing the
	/// state. Otherwise, selection is blocked and every object tagged Instructions is hidden until
	/// Update's SpecialMoveCinematic case restores them.
	/// </summary>
	public void StartSpecialMoveCinematic(ChessPiece targetChessPiece, SpecialMoveCinematicType cinematicType) {
		GameObject cinematicObject = null;
		switch (cinematicType) {
			case SpecialMoveCinematicType.Enrage:
				cinematicObject = scenarioObjects.CINE_Enrage;
			break;
			case SpecialMoveCinematicType.Riptide:
				cinematicObject = scenarioObjects.CINE_RiptideCast;
			break;
			case SpecialMoveCinematicType.Upgrade:
				cinematicObject = scenarioObjects.CINE_Upgrade;
			break;
			case SpecialMoveCinematicType.Wither:
				cinematicObject = scenarioObjects.CINE_WitherCast;
			break;
			default:
				Debug.Log("SpecialMoveCinematic " + cinematicType.ToString() + " has not been added to ScenarioObjects");
			break;
		}
		if (cinematicObject != null) {
			DeselectAllChessPieces();
			SetBlockChessPieceSelection(true);
			activeButtons = GameObject.FindGameObjectsWithTag("Instructions");
			foreach (GameObject btn in activeButtons) {
				btn.SetActive(false);
			}
			specialMoveCinematic = ((GameObject)Instantiate(cinematicObject)).GetComponent<SpecialMoveCinematic>();
			specialMoveCinematic.WatchTarget(targetChessPiece);
			EnterScenarioState(ScenarioState.SpecialMoveCinematic);
		}
	}
	
	public void StartHighCapture(Transform chessPieceTransform) {
		boardCamera.SetTargetTransform(chessPieceTransform);
	}
	
	public bool HideUI() {
		return __HideUI;
	}
	
	public void AutoWinScenario() {
		// Marks the win as a debug win, which skips the star criteria and the GameOver metrics.
		debugWin = true;
		winnerPlayerID = 1;
		EnterScenarioState(ScenarioState.GameOver);
	}
	
	/// <summary>
	/// Creates a small text label that covers go at the given fraction of its height and is
	/// parented to it, so it follows go and is destroyed along with it.
	/// </summary>
	public void AddLabelToObject(GameObject go, string text, float percentageOfHeight) {
		GameObject missionUiPopup = (GameObject)Instantiate(scenarioObjects.ButtonSilver);
		missionUiPopup.GetComponent<ButtonSilver>().CoverGameObjectInScene(go, percentageOfHeight);
		missionUiPopup.GetComponent<ButtonSilver>().SetText(text);
		missionUiPopup.GetComponent<ButtonSilver>().SetSmallScale();
		missionUiPopup.transform.parent = go.transform;
	}
	
	public void ClearLabelsOnObject(GameObject go) {
		// Enumerating the object's own transform visits its direct children, and those tagged
		// MissionUI are destroyed.
		foreach (Transform t in go.GetComponentInChildren<Transform>()) {
			if (t.gameObject.tag.Equals("MissionUI")) {
			   Destroy(t.gameObject);
			}
		}
	}
	
	public void PutKingInCheckForPlayerID(int id) {
		// Expects the player to have a king. It labels the king CHECK, sets the flag and stores
		// the attackers, so if both kings are in check the stored list belongs to player 2.
		ChessPiece king = GetKingForPlayer(id);
		AddLabelToObject(king.gameObject, "CHECK", 0.5f);
		isKingInCheck[id - 1] = true;
		piecesThatCanCaptureActivePlayersKing = GetPiecesThatCanCapturePiece(king);
	}
	
	private void DetermineIfKingsInCheck() {
		// Both flags are cleared first, so a flag stays set only while attackers exist; a player
		// without a king is never in check.
		isKingInCheck[0] = false;
		isKingInCheck[1] = false;
		piecesThatCanCaptureActivePlayersKing = new ArrayList();
		if (GetChessPiecesThatCanCaptureKingPlayerID(1).Count > 0) {
			PutKingInCheckForPlayerID(1);
		}
		if (GetChessPiecesThatCanCaptureKingPlayerID(2).Count > 0) {
			PutKingInCheckForPlayerID(2);
		}
	}
	
	public bool IsKingInCheck(int playerID) {
		// Valid only for playerID 1 or 2.
		return isKingInCheck[playerID - 1];
	}
	
	public ArrayList GetPiecesThatCanCaptureActivePlayersKing() {
		// Recomputes and stores the attackers of the active player's king.
		ChessPiece activeKing = GetKingForPlayer(activePlayerID);
		piecesThatCanCaptureActivePlayersKing = GetPiecesThatCanCapturePiece(activeKing);
		return piecesThatCanCaptureActivePlayersKing;
	}
	
	public bool CanPlayerKingToMoveIntoCheck() {
		return allowPlayerKingToMoveIntoCheck;
	}
	
	public SpecialFailCondition GetSpecialFailCondition() {
		return specialFailCondition;
	}
}
