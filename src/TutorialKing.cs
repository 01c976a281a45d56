/*
 * Sets up the King tutorial on a 6×7 board: the player's King can use its special ability, there
 * is no special win condition, and four instructional messages lead through selecting the King,
 * sacrificing a pawn and capturing.
 */
using UnityEngine;

public class TutorialKing : Scenario {
	public TutorialKing() : base() {}
	protected override void InitializeVariables() {
		
		isTutorial = true;
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;

		sizeX = 6; 
		sizeY = 7;
		AddPiece(PieceType.King, 3,3, 1);
		AddPiece(PieceType.Pawn, 3,4, 1);
		AddPiece(PieceType.Pawn, 3,6, 2);
		AddPiece(PieceType.Pawn, 2,5, 1);
		AddPiece(PieceType.Pawn, 5,4, 2);
		AddPiece(PieceType.Pawn, 5,3, 1);
		AddPiece(PieceType.Rook, 1,0, 2);
		
		// Owner 1 is the player, so this unlocks the player's King ability.
		SetSpecialAbilityAvailable(1, PieceType.King, true);
		specialWinCondition = SpecialWinCondition.None;

		tutorialPieceType = PieceType.King;	
		tutorialName = TutorialName.King;
		surveyQuestionID = 3;

		pageStrings = new string[2];
		pageStrings[0] = "Sacrifice a nearby Pawn\nto move as a Queen\nfor one turn.\n\nLet's try it now!";
		pageStrings[1] = "Now you're ready to take\non the Sea King!";
		
		int messageIndex = 0;
		GameObject instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		// The King's display name comes from the profile, so the text follows it.
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select your "+Profile.Instance.GetKingName(), messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.King, PieceEvent.Selected, 1);

		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Click a nearby Pawn to Sacrifice it", messageIndex++);
		// Coordinates 3,4 name the player's pawn beside the King at 3,3.
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Pawn, PieceEvent.Sacrificed, 1, 3,4);

		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Capture their Pawn", messageIndex++);
        // 3,6 is the opponent's pawn with the same x coordinate as the King.
        instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent(PieceType.Pawn, PieceEvent.Captured, 2, 3, 6);

		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Use this ability to clear the board", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK ();
		// Records the message count, 4 here, after the last messageIndex++.
		instructionalMessagesRemaining = messageIndex;
	}
	
}
