/*
 * Drives the profile setup screen as a linear state machine over ProfileStage. Start enters Color,
 * and every later change goes through LoadProfileStage, which runs the old stage's Exit method,
 * clears the Back and Next buttons, then runs the new stage's Enter method. Update calls the
 * current stage's Process method each frame. Spawned buttons report taps to
 * ButtonTappedWithParameter, which either changes stage at once or records a touched value that
 * the next Process call consumes and clears. Choices are written to Profile in the Exit methods,
 * and the chosen king object is kept and moved through each later stage until Outro loads the next
 * level.
 */
using UnityEngine;

public class EditProfile : MonoBehaviour {
	//	buttons from the title screen are passed back here to advance through
	//	a string of UI stages: choose color, title, crown, consort.
	private enum ProfileStage { None, Color, Title, Crown, Consort, Summary, Outro }
	/// <summary>
	/// Set once the fade to black has been requested, so ProcessOutro triggers it a single time.
	/// </summary>
	private bool isFadingOut;
	
	public GameObject TextTitleObject;
	public GameObject ButtonGeneric;
	public GameObject ButtonSmall;
	public GameObject KingObject;
	public GameObject QueenObject;
	public GameObject DialogText;
	/// <summary>
	/// Back and Next buttons; LoadProfileStage destroys both on every stage change, and the Enter
	/// or Process methods recreate them as the new stage needs.
	/// </summary>
	private ButtonGeneric nextButton;
	private ButtonGeneric prevButton;
	private ButtonGeneric titleKingButton;
	private ButtonGeneric titleEmpressButton;
	/// <summary>
	/// Indexed by the number after "Crown " or "Consort " in a button parameter, so index 0 is the
	/// left button and 1 the right.
	/// </summary>
	private ButtonGeneric[] crownButtons;
	private ButtonGeneric[] consortButtons;
	private ButtonGeneric beginButton;
	/// <summary>
	/// Screen-space X for the left (25%) and right (75%) choice buttons, and Y at mid-screen (50%),
	/// computed once in Start.
	/// </summary>
	private float buttonLeftX;
	private float buttonRightX;
	private float buttonY;
	//	camera zoom level
	private float camY;
	private float camZ;
	/// <summary>
	/// Seconds for each camera pan between ordinary stages; the outro pans over outroTime instead.
	/// </summary>
	private float camMoveTime = 0.5f;
	//	objects
	private GameObject LightKing;
	private GameObject DarkKing;
	private GameObject selectedKing;
	/// <summary>
	/// King position saved in ExitCrown and restored by EnterConsort when the queen already exists,
	/// undoing the moves EnterSummary makes.
	/// </summary>
	private Vector3 selectedKingPosition;
	private GameObject queen;
	//	dialog stuff
	private GameObject _hintText;
	private GameObject _hintShadow;
	//	miscellaneous control
	private ProfileStage stage;
	/// <summary>
	/// Set by each Enter method and pushed to the title object by LoadProfileStage after the Enter
	/// call; EnterOutro sets none, so the Summary text stays.
	/// </summary>
	private string titleString;
	private TextTitle title;
	/// <summary>
	/// Counted down in place by ProcessOutro, so once Outro starts it holds the time left rather
	/// than a constant.
	/// </summary>
	private float outroTime = 3.0f;
	/// <summary>
	/// The touched fields hold a tap not yet handled, written by ButtonTappedWithParameter and
	/// reset by the next Process call; the selected fields hold the current choice.
	/// </summary>
	private int touchedConsortID = -1;	//	-1 means no button touched
	private int selectedConsortID = -1;
	private int touchedCrownID = -1;	//	-1 means no button touched
	private int selectedCrownID = -1;
	private string touchedTitle = string.Empty;
	private string selectedTitle = string.Empty;

	// Use this for initialization
	void Start () {
		// Title text object created once for the whole screen; its on-stage position is anchored
		// at the top center.
		title = ((GameObject)Instantiate(TextTitleObject)).GetComponent <TextTitle>();
		title.GetComponent<AnimatedMenuItem>().SetOnStagePosition(CodeHelp.Instance.GetScreenAnchorPosition(TextAnchor.UpperCenter, 0, 50, title.transform.position.z));
		//	create left and right button positions for the selection buttons.
		buttonLeftX = CodeHelp.Instance.GetScreenPctX(0.25f);
		buttonRightX = CodeHelp.Instance.GetScreenPctX(0.75f);
		buttonY = CodeHelp.Instance.GetScreenPctY(0.5f);
		
		//	instantiate ui
		LoadProfileStage(ProfileStage.Color);
	}
	
	// Update is called once per frame
	void Update () {
		// None has no case, so nothing runs for that stage.
		switch (stage)
		{
		case ProfileStage.Summary:
			ProcessSummary();
			break;
		case ProfileStage.Color:
			ProcessColor();
			break;
		case ProfileStage.Crown:
			ProcessCrown();
			break;
		case ProfileStage.Title:
			ProcessTitle();
			break;
		case ProfileStage.Consort:
			ProcessConsort();
			break;
			
		case ProfileStage.Outro:
			ProcessOutro();
			break;
		}
	}
	
	/// <summary>
	/// On Back from Title, this destroys the kept king and builds a fresh light and dark pair at x
	/// -0.75 and 0.75, z -2, so the player picks again from scratch; the profile crown is reset to
	/// None.
	/// </summary>
	private void EnterColor() {
		titleString = "Choose Your Side";
		//	play page sound
		AudioUI.Instance.Play(AudioEffectName.Sweep);
		//	pan camera down so player can see the kings.
		camY = 1.2f; camZ = -8.0f;
		Camera.main.GetComponent <Mover>().MoveToPositionOverTime(new Vector3(0, camY, camZ),  camMoveTime);
		//	check that there's no selectedKing first
		if(selectedKing) {
			Destroy (selectedKing);
		}
		//	create the two selectable kings in the scene center.
		LightKing = (GameObject)(Instantiate(KingObject, new Vector3(-0.75f,0,-2), KingObject.transform.rotation));
		LightKing.AddComponent<TouchableObject>();
		LightKing.GetComponent <GameActor>().UseLightMaterial();
		LightKing.GetComponent <GameActor>().SwitchToMeshCollider();
		LightKing.BroadcastMessage("SetCrownType", CrownType.None, SendMessageOptions.DontRequireReceiver);
		DarkKing = (GameObject)(Instantiate(KingObject, new Vector3(0.75f,0,-2), KingObject.transform.rotation));
		DarkKing.AddComponent<TouchableObject>();
		DarkKing.GetComponent <GameActor>().UseDarkMaterial();
		DarkKing.GetComponent <GameActor>().SwitchToMeshCollider();	
		DarkKing.BroadcastMessage("SetCrownType", CrownType.None, SendMessageOptions.DontRequireReceiver);
		Profile.Instance.SetCrownType(CrownType.None);
	}
	
	/// <summary>
	/// Selecting a king pulls it one unit toward the camera and advances to Title at once. While a
	/// king is held, releasing it pushes it back and drops Next, and touching the other king swaps
	/// which one is pulled forward.
	/// </summary>
	private void ProcessColor() {
		//	check kings for touch
		if (selectedKing == null) {
			if(LightKing.GetComponent <TouchableObject>().IsSelected()) {
				selectedKing = LightKing;
			}
			else if(DarkKing.GetComponent <TouchableObject>().IsSelected()) {
				selectedKing = DarkKing;
			}
			
			if(selectedKing != null) {
				AudioUI.Instance.Play (AudioEffectName.Select);
				// For example, z goes from -2 to -3; EnterConsort and ExitConsort later push it
				// forward and back by one unit around this position.
				selectedKing.transform.position += Vector3.back;
				LoadProfileStage((ProfileStage)((int)stage+1));
			}
		}
		else {
			GameObject deselectedKing;
			if(selectedKing.Equals (LightKing)) {
				deselectedKing = DarkKing;
			}
			else {
				deselectedKing = LightKing;
			}
			
			if(!selectedKing.GetComponent <TouchableObject>().IsSelected()) {
				DestroyNextButton();
				selectedKing.transform.position += Vector3.forward;
				selectedKing = null;
			}
			else if (deselectedKing.GetComponent <TouchableObject>().IsSelected()) {
				selectedKing.GetComponent <TouchableObject>().Deselect();
				selectedKing.transform.position += Vector3.forward;
				//	then set the newly touched king as selected
				selectedKing = deselectedKing;
				selectedKing.transform.position += Vector3.back;
			}
		}
	}
	
	/// <summary>
	/// Runs before EnterTitle, so selectedKing is still set. Saves the side to Profile, strips the
	/// TouchableObject so the kept king no longer reacts to taps in later stages, and destroys the
	/// other king.
	/// </summary>
	private void ExitColor() {
		GameObject deselectedKing;
		if(selectedKing.Equals (LightKing)) {
			Profile.Instance.SetChessSetMaterial(ChessSetMaterial.Light);
			deselectedKing = DarkKing;
		}
		else {
			Profile.Instance.SetChessSetMaterial(ChessSetMaterial.Dark);
			deselectedKing = LightKing;
		}
		
		selectedKing.GetComponent <TouchableObject>().Deselect();
		Destroy(selectedKing.GetComponent <TouchableObject>());
		Destroy (deselectedKing);
	}
	
	/// <summary>
	/// Centers the camera on the chosen king's x and resets the title and crown choices, so the
	/// stage starts with no pick.
	/// </summary>
	private void EnterTitle() {
		titleString = "Pick A Title";
		AudioUI.Instance.Play(AudioEffectName.Sweep);
		//	pan camera in to the kings from the front.
		camY = 1.2f; camZ = -8.0f;
		Camera.main.GetComponent <Mover>().MoveToPositionOverTime(new Vector3(selectedKing.transform.position.x, camY, camZ), camMoveTime);
		ShowPrevButton();
		//	instantiate two choices that appear side of screen
		titleKingButton = ((GameObject)(Instantiate(ButtonGeneric, new Vector3(buttonLeftX, buttonY, -10), ButtonGeneric.transform.rotation))).GetComponent<ButtonGeneric>();
		titleKingButton.SetText("King");
		titleKingButton.SetParameter("King");		
		titleKingButton.SetParentObject(this.gameObject);
		titleEmpressButton = ((GameObject)(Instantiate(ButtonGeneric, new Vector3(buttonRightX, buttonY, -10), ButtonGeneric.transform.rotation))).GetComponent<ButtonGeneric>();
		titleEmpressButton.SetText("Empress");
		titleEmpressButton.SetParameter("Empress");
		titleEmpressButton.SetParentObject(this.gameObject);
		//	reset selected title;
		selectedTitle = string.Empty;
		selectedCrownID = -1;
		selectedKing.BroadcastMessage("SetCrownType", CrownType.None, SendMessageOptions.DontRequireReceiver);
		Profile.Instance.SetCrownType(CrownType.None);
	}

	/// <summary>
	/// Consumes touchedTitle once per tap. The first pick doubles that button's scale and advances
	/// to Crown immediately; later taps either halve it again to deselect or swap which button is
	/// doubled. Doubling and halving come in pairs, so each button returns to its base scale.
	/// </summary>
	private void ProcessTitle() {
		if(!touchedTitle.Equals(string.Empty)) {
			if(selectedTitle.Equals(string.Empty)) {
				//	no title currently selected, mark this one as selected
				selectedTitle = touchedTitle;
				if(selectedTitle.Equals("King")) {
					titleKingButton.MultiplyBaseScale(2.0f);
				}
				else {
					titleEmpressButton.MultiplyBaseScale(2.0f);
				}
				LoadProfileStage((ProfileStage)((int)stage+1));
			}
			else {
				Debug.Log("Selected: " + selectedTitle + ". Touched: " + touchedTitle + ".");
				if(selectedTitle.Equals (touchedTitle)) {
				
				
					//	deselect the touched title
					if(touchedTitle.Equals("King")) {
						titleKingButton.MultiplyBaseScale(0.5f);
					}
					else {
						titleEmpressButton.MultiplyBaseScale(0.5f);
					}
					selectedTitle = string.Empty;
					DestroyNextButton();
				}
				else {
					//	different title selected. deselect old and select new.
					if(touchedTitle.Equals("King")) {
						Debug.Log ("king here");
						titleEmpressButton.MultiplyBaseScale(0.5f);
						titleKingButton.MultiplyBaseScale(2.0f);
					}
					else {
						Debug.Log ("empress here");
						titleEmpressButton.MultiplyBaseScale(2.0f);
						titleKingButton.MultiplyBaseScale(0.5f);
					}
					selectedTitle = touchedTitle;
				}
			}
			// Cleared so the same tap is not handled again next frame.
			touchedTitle = string.Empty;
		}
	}
	
	/// <summary>
	/// Runs on both Next and Back, so Profile gets whatever selectedTitle holds at that moment,
	/// which is empty if nothing was picked.
	/// </summary>
	private void ExitTitle() {
		Profile.Instance.SetKingName(selectedTitle);
		if (titleKingButton) {
			Destroy(titleKingButton.gameObject);
		}
		if (titleEmpressButton) {
			Destroy (titleEmpressButton.gameObject);
		}
	}
	
	/// <summary>
	/// Moves the camera closer (y 1.75, z -5.6) on the king and shows two crown buttons whose
	/// parameters "Crown 0" and "Crown 1" become touchedCrownID.
	/// </summary>
	private void EnterCrown() {
		titleString = "Select A Crown";
		//	play page sound
		AudioUI.Instance.Play (AudioEffectName.Sweep);
		camY = 1.75f; camZ = -5.6f;
		Camera.main.GetComponent <Mover>().MoveToPositionOverTime(new Vector3(selectedKing.transform.position.x, camY, camZ), camMoveTime);
		ShowPrevButton();
		//	show the crown generic buttons
		selectedCrownID = -1;
		selectedKing.BroadcastMessage("SetCrownType", CrownType.None, SendMessageOptions.DontRequireReceiver);
		crownButtons = new ButtonGeneric[2];
		crownButtons[0] = ((GameObject)(Instantiate(ButtonGeneric, new Vector3(buttonLeftX, buttonY, -10), ButtonGeneric.transform.rotation))).GetComponent<ButtonGeneric>();
		crownButtons[0].SetText("Iron Cross");
		crownButtons[0].SetParameter("Crown 0");
		crownButtons[0].SetParentObject(this.gameObject);
		crownButtons[1] = ((GameObject)(Instantiate(ButtonGeneric, new Vector3(buttonRightX, buttonY, -10), ButtonGeneric.transform.rotation))).GetComponent<ButtonGeneric>();
		crownButtons[1].SetText("Ring");
		crownButtons[1].SetParameter("Crown 1");
		crownButtons[1].SetParentObject(this.gameObject);
		//	destroy the queen, in case we backed up from there, that needs to be cleared out if we backed up
		if(queen) {
			Destroy(queen);
		}
	}

	/// <summary>
	/// The first pick shows Next; tapping the same crown again clears it and removes Next; tapping
	/// the other crown switches without touching Next. The king is then sent the crown matching
	/// selectedCrownID, with -1 falling to None, as a live preview.
	/// </summary>
	private void ProcessCrown() {
		if(touchedCrownID != -1) {
			if(selectedCrownID == -1) {
				selectedCrownID = touchedCrownID;
				ShowNextButton();
			}
			else if(touchedCrownID == selectedCrownID) {
				selectedCrownID = -1;
				DestroyNextButton();
			}
			else {
				selectedCrownID = touchedCrownID;
			}
			touchedCrownID = -1;
			switch(selectedCrownID) {
			case 0:
				selectedKing.BroadcastMessage("SetCrownType", CrownType.IronCross, SendMessageOptions.DontRequireReceiver);
				break;
			case 1:
				selectedKing.BroadcastMessage("SetCrownType", CrownType.Ring, SendMessageOptions.DontRequireReceiver);
				break;
			default:
				selectedKing.BroadcastMessage("SetCrownType", CrownType.None, SendMessageOptions.DontRequireReceiver);
				break;
			}
			selectedKing.BroadcastMessage("SetPlayerID", 1, SendMessageOptions.DontRequireReceiver);

		}
	}
	
	/// <summary>
	/// Maps id 0 to IronCross, id 1 to Ring, and anything else, including -1 after Back with no
	/// pick, to None.
	/// </summary>
	private void ExitCrown() {
		switch(selectedCrownID) {
		case 0:
			Profile.Instance.SetCrownType(CrownType.IronCross);
			break;
		case 1: 
			Profile.Instance.SetCrownType(CrownType.Ring);
			break;
		default:
			Profile.Instance.SetCrownType(CrownType.None);
			break;
		}
		for(int i = 0 ; i < crownButtons.Length ; i++) {
			if(crownButtons[i]) {
				Destroy(crownButtons[i].gameObject);
			}
		}
		//	store selected king position
		selectedKingPosition = selectedKing.transform.position;
	}
	//	purpose: select the name of the consort
	private void EnterConsort() {
		titleString = "Name Your Consort";
		//	play page sound
		AudioUI.Instance.Play (AudioEffectName.Sweep);
		camY = 1.2f; camZ = -8.0f;
		Camera.main.GetComponent <Mover>().MoveToPositionOverTime(new Vector3(0, camY, camZ),  camMoveTime);
		ShowPrevButton();
		//	instantiate a queen in the scene, or reset it if it already exists.
		if(queen) {
			// Coming back from Summary, which moved both actors, so their stage positions are
			// restored before the forward push below.
			selectedKing.transform.position = selectedKingPosition;
			queen.transform.position = new Vector3(0,0,-3);
		}
		else {
			queen = (GameObject)(Instantiate (QueenObject,new Vector3(0,0,-3),QueenObject.transform.rotation));		
			queen.GetComponent <GameActor>().SetOwnedByPlayerID(1);
			queen.GetComponent <GameActor>().SwitchToMeshCollider();
		}
		// Pushes the king one unit away from the camera, for example from z -3 to -2, leaving the
		// queen at z -3 in front; ExitConsort undoes it.
		selectedKing.transform.position += Vector3.forward;
		//	instantiate two generic buttons "Queen" and "Duke"
		selectedConsortID = -1;
		consortButtons = new ButtonGeneric[2];
		consortButtons[0] = ((GameObject)(Instantiate(ButtonGeneric, new Vector3(buttonLeftX, buttonY, -10), ButtonGeneric.transform.rotation))).GetComponent<ButtonGeneric>();
		consortButtons[0].SetText("Queen");
		consortButtons[0].SetParameter("Consort 0");
		consortButtons[0].SetParentObject(this.gameObject);
		consortButtons[1] = ((GameObject)(Instantiate(ButtonGeneric, new Vector3(buttonRightX, buttonY, -10), ButtonGeneric.transform.rotation))).GetComponent<ButtonGeneric>();
		consortButtons[1].SetText("Duke");
		consortButtons[1].SetParameter("Consort 1");
		consortButtons[1].SetParentObject(this.gameObject);
	}
	
	/// <summary>
	/// Works like the title stage: the first pick doubles its button and advances to Summary at
	/// once. Otherwise the current button is halved first, and then either the pick is cleared or
	/// the newly touched button is doubled.
	/// </summary>
	private void ProcessConsort() {
		if(touchedConsortID != -1) {
			if(selectedConsortID == -1) {
				selectedConsortID = touchedConsortID;
				consortButtons[selectedConsortID].MultiplyBaseScale(2.0f);
				LoadProfileStage((ProfileStage)((int)stage+1));
			}
			else {
				consortButtons[selectedConsortID].MultiplyBaseScale(0.5f);
				if(touchedConsortID == selectedConsortID) {
					selectedConsortID = -1;
					DestroyNextButton();
				}
				else {
					selectedConsortID = touchedConsortID;
					consortButtons[selectedConsortID].MultiplyBaseScale(2.0f);
				}
			}
			touchedConsortID = -1;
		}
	}
	
	private void ExitConsort() {
		// Only id 0 gives "Queen"; 1 and -1 (Back with no pick) both store "Duke".
		if(selectedConsortID == 0) {
			Profile.Instance.SetQueenName("Queen");
		}
		else {
			Profile.Instance.SetQueenName ("Duke");
		}
		
		selectedKing.transform.position += Vector3.back;
		for(int i = 0 ; i < consortButtons.Length ; i++) {
			if(consortButtons[i]) {
				Destroy(consortButtons[i].gameObject);
			}
		}
	}	
	
	private void EnterSummary() {

		// Reads, for example, "Your King & Queen" from the names stored when the Title and Consort
		// stages exited.
		titleString = "Your " + Profile.Instance.GetKingName() + " & " + Profile.Instance.GetQueenName();
		//	move player's king off to the left slightly to make room for begin button in the center.
		selectedKing.transform.position = new Vector3(-0.4f,0,-2);
		queen.transform.position = new Vector3(0.4f,0,-1.5f);
		//	play page sound
		AudioUI.Instance.Play (AudioEffectName.Sweep);
		camY = 1.4f; camZ = -6.95f;
		Camera.main.GetComponent <Mover>().MoveToPositionOverTime(new Vector3(0, camY, camZ),  camMoveTime);
		// "Okay!" button
		
		//	anchored at the bottom center of the screen.
		Vector3 okayScale = ButtonGeneric.transform.localScale;
		// Passes the prefab's scale and z to the anchor helper; the button's "Begin" parameter
		// advances to Outro.
		Vector3 okayPosition = CodeHelp.Instance.GetScreenAnchorPosition(TextAnchor.LowerCenter, okayScale, ButtonGeneric.transform.position.z);
		beginButton = ((GameObject)(Instantiate(ButtonGeneric, okayPosition, ButtonGeneric.transform.rotation))).GetComponent<ButtonGeneric>();
		beginButton.SetParentObject(this.gameObject);
		beginButton.SetText("Okay!");
		beginButton.SetParameter("Begin");
		// No Next button here; the Okay button takes its place, and Back returns to Consort.
		ShowPrevButton();
	}
	
	//	nothing to do here. but I put it in anyway for practice and consistency.
	private void ProcessSummary() {
	}
	
	private void ExitSummary() {
		//	clear Begin button
		if(beginButton) {
			Destroy (beginButton.gameObject);
		}
		beginButton = null;
	}
	
	/// <summary>
	/// Unity defers Destroy to the end of the frame, so the title still takes the SetText and
	/// EnterStage calls that LoadProfileStage makes after this returns.
	/// </summary>
	private void EnterOutro() {
		//	destroy the title object
		Destroy (title.gameObject);
		//	destroy the back and next buttons
		DestroyPrevButton();
		DestroyNextButton();
		//	display intro text during this stage.
		CreateDialogText("And so the story begins...", 400, 150, 1.25f);
		//	fade out music over outroTime seconds.
		//	pan camera out over outroTime seconds.
		if(MusicManager.Instance) {
			MusicManager.Instance.FadeOut(outroTime);
		}
		// The camera pulls back to z -9 over the same outroTime that the music fades over.
		camY = 1.2f; camZ = -9.0f;
		Camera.main.GetComponent <Mover>().MoveToPositionOverTime(new Vector3(0, camY, camZ),  outroTime);
	}
	/// <summary>
	/// With outroTime 3.0, the fade starts once 1.1 s remain, about 1.9 s in. It runs for 1.0 s and
	/// ends about 0.1 s before the next level loads at zero.
	/// </summary>
	private void ProcessOutro() {
		//	count down the outro time.
		outroTime -= Time.deltaTime;
		//	fade to black before loading the next level
		if(!isFadingOut && outroTime <= 1.1f) {
			isFadingOut = true;
			GameObject.Find("TransitionObjects").GetComponent <TransitionObjects>().LoadTransition(TransitionType.FadeBlack, true, 1.0f);
		}
		if(outroTime <= 0) { 
			Application.LoadLevel(Profile.Instance.GetNextLevelName());
		}
	}
	
	/// <summary>
	/// Order matters here. Exit methods still see the old stage's selections. stage is set before
	/// Enter, so ShowPrevButton and ShowNextButton test the new stage. The title text is applied
	/// last because the Enter methods set titleString. On the first call from Start, stage is still
	/// None, so no Exit runs.
	/// </summary>
	private void LoadProfileStage(ProfileStage newStage)
	{
		switch (stage)
		{
		case ProfileStage.Summary:
			ExitSummary();		
			break;
		case ProfileStage.Color:
			ExitColor();
			break;
		case ProfileStage.Title:
			ExitTitle();
			break;
		case ProfileStage.Crown:
			ExitCrown();
			break;
		case ProfileStage.Consort:
			ExitConsort();
			break;
		case ProfileStage.Outro:
			ExitSummary();
			break;
		}
		
		// Cleared on every change; the Enter or Process methods bring back whichever buttons the
		// new stage needs.
		DestroyPrevButton();
		DestroyNextButton();
		
		stage = newStage;
		
		switch (stage)
		{
		case ProfileStage.Summary:
			EnterSummary();
			break;
		case ProfileStage.Color:
			EnterColor();
			break;
		case ProfileStage.Title:
			EnterTitle();
			break;
		case ProfileStage.Crown:
			EnterCrown();
			break;
		case ProfileStage.Consort:
			EnterConsort();
			break;
		case ProfileStage.Outro:
			EnterOutro();
			break;
		}
			
		//	titleString should be set by enter function.
		title.SetText(titleString);
		// Replays the title's entrance animation for each stage.
		title.GetComponent<AnimatedMenuItem>().EnterStage();
	}
	

	private void ShowPrevButton() {
		// Compared with None (0), so any real stage gets a Back button; an existing button is
		// reused and only its entrance is replayed.
		if(stage > 0){			
			if(!prevButton) {
				prevButton = ((GameObject)Instantiate(ButtonSmall)).GetComponent <ButtonGeneric>();
	 			prevButton.SetAnchor(TextAnchor.LowerLeft);
	        	prevButton.SetText("Back");
				prevButton.SetParameter("Previous");
				prevButton.SetParentObject(this.gameObject);
				prevButton.GetComponent<AnimatedMenuItem>().SetOnStagePosition (prevButton.transform.position);
			}
			else {
				Debug.Log ("already has one");
			}
			prevButton.GetComponent<AnimatedMenuItem>().EnterStage(0.3f);
		}
		else {
			DestroyPrevButton();
		}
	}

	private void DestroyPrevButton() {
		if(prevButton) {
			Destroy(prevButton.gameObject);
			prevButton = null;
		}
	}
	
	private void ShowNextButton() {
		// GetValues has 7 entries, so Next is allowed for stages below Outro (6), up to Summary.
		if((int)stage < System.Enum.GetValues(typeof(ProfileStage)).Length-1){
			if(!nextButton) {
				nextButton = ((GameObject)Instantiate(ButtonSmall)).GetComponent <ButtonGeneric>();
				nextButton.FlipDirection();
	 			nextButton.SetAnchor(TextAnchor.LowerRight);
	        	nextButton.SetText("Next");
				nextButton.SetParameter("Next");
				nextButton.SetParentObject(this.gameObject);
				nextButton.GetComponent<AnimatedMenuItem>().SetOnStagePosition (nextButton.transform.position);
			}
			nextButton.GetComponent<AnimatedMenuItem>().EnterStage(0.3f);
		}
		else {
			DestroyNextButton();
		}
	}

	private void DestroyNextButton() {
		if(nextButton) {
			Destroy(nextButton.gameObject);
			nextButton = null;
		}
	}
	
	/// <summary>
	/// Next, Previous and Begin change stage immediately; title, crown and consort taps only record
	/// a touched value for the next Update. The checks are independent ifs, and every parameter is
	/// also split on spaces: "Crown 1" gives ["Crown", "1"], so touchedCrownID becomes 1.
	/// </summary>
	public void ButtonTappedWithParameter(string parameter) {
		if(parameter == "Next") {
			LoadProfileStage((ProfileStage)((int)stage+1));
		}
		if(parameter == "Previous") {
			//	go back one stage
			AudioUI.Instance.Play (AudioEffectName.Deselect);
			LoadProfileStage((ProfileStage)((int)stage-1));
		}
		if(parameter == "King") {
			touchedTitle = "King";
		}
		if(parameter == "Empress") {
			touchedTitle = "Empress";
		}
		if(parameter == "Begin") {
			//	this parameter occurs from begin button.
			LoadProfileStage((ProfileStage)((int)stage+1));
		}
		string[] words = parameter.Split(' ');
		if(words[0].Equals("Crown")) {
			touchedCrownID = System.Convert.ToInt32 (words[1]);			
		}
		if(words[0].Equals ("Consort")) {
			touchedConsortID = System.Convert.ToInt32 (words[1]);
		}
	}
	
	/// <summary>
	/// Makes the text plus a black copy offset by (-2, -2) and one unit further along z, both
	/// scaled by scaleFactor; the copy wraps the same text in a rich-text color tag.
	/// </summary>
	private void CreateDialogText(string text, float x, float y, float scaleFactor) {
		_hintText = (GameObject)Instantiate(DialogText, new Vector3(x, y, -10), DialogText.transform.rotation);
		_hintText.GetComponent<TextMesh>().text = text;
		_hintText.transform.localScale *= scaleFactor;
		_hintShadow = (GameObject)Instantiate(DialogText, new Vector3(x-2, y-2, -9), DialogText.transform.rotation);
		_hintShadow.GetComponent<TextMesh>().text = "<color=black>" + text + "</color>";
		_hintShadow.transform.localScale *= scaleFactor;
	}
}
