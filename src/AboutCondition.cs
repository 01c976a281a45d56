/*
 * Explains a scenario's win or fail condition on the board. A fail condition gets a side text card
 * with an OK button and a flashing home row. A win condition gets a system message and, for some
 * conditions, a camera move and flashing spaces. Awake caches the camera and scenario that the
 * help methods use. ButtonOKTapped undoes the view: it snaps the camera back, stops flashing on
 * every board space if the board was fetched, sends the side card off and destroys this object.
 */
using UnityEngine;

public class AboutCondition : MonoBehaviour
{
	public GameObject ButtonOK;
	public GameObject SystemMessage;
	public GameObject SideCard;

	private BoardCamera boardCamera;
	private SystemMessage systemMessage;
	private TextCard sideCard;
	private Scenario scenario;
	private BoardSpace[,] boardSpace;

	public void Awake ()
	{
		boardCamera = GameObject.Find ("BoardCamera").GetComponent<BoardCamera> ();		
		scenario = GameObject.Find ("Scenario").GetComponent <Scenario> ();
	}
	
	private void CreateButtonOK()
	{
		AnimatedMenuItem animation = ((GameObject)Instantiate(ButtonOK)).GetComponent<AnimatedMenuItem>();	

		animation.entranceStyle = EntranceStyle.FromBottom;
		animation.SetOnStagePosition(new Vector3(590, 92, animation.transform.position.z));
		animation.moveTime = 0.7f;
		animation.waitTime = 0.30f;

		animation.EnterStage();
		animation.GetComponent<ButtonOK>().SetParentObject(gameObject);		
	}

	public void ShowHelpForSpecialFailCondition(SpecialFailCondition specialFailCondition)
	{
		switch (specialFailCondition)
		{
		case SpecialFailCondition.HomeRow:
			boardSpace = scenario.GetBoardSpaces();
			ShowText("WARNING\n\nYou lose if enemy pieces\nreach the home row!");
			for (int i = 0; i < scenario.GetSizeX(); ++i)
				boardSpace[i, 0].FlashRed();
			break;
		}
	}

	public void ShowHelpForSpecialWinCondition (SpecialWinCondition winCondition)
	{
		switch (winCondition)
		{		
		case SpecialWinCondition.CaptureBoss:
			ChessPiece boss = scenario.GetBossPiece();
			boardCamera.MoveToVectorOverTime (boss.transform.position, 0);
			boardCamera.AutoRotate();
			systemMessage = ((GameObject)Instantiate(SystemMessage)).GetComponent<SystemMessage>();
			systemMessage.SetText ("Capture their King to win!");
			systemMessage.SetParentObject(gameObject);
			break;
		case SpecialWinCondition.CaptureKing:
			ChessPiece king = scenario.GetKingForPlayer (2);
			boardCamera.MoveToVectorOverTime (king.transform.position, 0);
			boardCamera.AutoRotate();
			systemMessage = ((GameObject)Instantiate(SystemMessage)).GetComponent<SystemMessage>();
			systemMessage.SetText ("Capture their King to win!");
			systemMessage.SetParentObject(gameObject);
			break;
		case SpecialWinCondition.None:
			systemMessage = ((GameObject)Instantiate(SystemMessage)).GetComponent<SystemMessage>();
			systemMessage.SetText ("Capture all enemy pieces to win!");
			systemMessage.SetParentObject(gameObject);
			break;
		case SpecialWinCondition.ReachHomeRow:
			boardSpace = scenario.GetBoardSpaces ();
			// Rounds down for odd widths: 8 columns give 4, and 7 give 3.5, truncated to 3.
			int middleX = (int)(scenario.GetSizeX() / 2f);
			// Moves the camera at once (time 0) onto the middle space of the last row, GetSizeY()
			// - 1, which is the same row that flashes green below.
			boardCamera.MoveToVectorOverTime (boardSpace[middleX, scenario.GetSizeY() - 1].transform.position, 0);

			systemMessage = ((GameObject)Instantiate(SystemMessage)).GetComponent<SystemMessage>();
			systemMessage.SetText ("Get your King across to win!");
			systemMessage.SetParentObject(gameObject);
			for (int i = 0; i < scenario.GetSizeX(); ++i)
				boardSpace[i, scenario.GetSizeY() - 1].FlashGreen();
			break;
		case SpecialWinCondition.Checkmate:
			systemMessage = ((GameObject)Instantiate(SystemMessage)).GetComponent<SystemMessage>();
			systemMessage.SetText ("Checkmate their King to win!");
			systemMessage.SetParentObject(gameObject);
			break;
		default:
			ShowText ("DEFAULT\nABOUT CONDITION");
			break;
		}
	}

	private void ShowText (string text)
	{
		CreateButtonOK();

		sideCard = ((GameObject)Instantiate(SideCard)).GetComponent<TextCard>();
		AudioUI.Instance.Play(AudioEffectName.Sweep);
		sideCard.SetText (text);
	}
	
	public void ButtonOKTapped()
	{
		boardCamera.SnapToGameCamera ();

		// Stays null for win conditions that fetch no board, so the sweep is skipped. When it is
		// set, every space on the board is cleared, not only the row that flashed.
		if (boardSpace != null)
		{
			for (int j = 0; j < scenario.GetSizeY(); ++j)
				for (int i = 0; i < scenario.GetSizeX(); ++i)
					boardSpace[i,j].StopFlashing();
		}

		// Only the ShowText path creates a side card; after the system-message paths it is still
		// unset.
		if (sideCard)
			sideCard.GetComponent<AnimatedMenuItem>().ExitStage(0.5f);
		Destroy(gameObject);
	}
}
