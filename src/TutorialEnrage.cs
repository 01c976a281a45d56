/*
 * Sets up the Enrage tutorial: a 4×8 board, the Enrage spell unlocked with 2 energy, a
 * capture-the-king win and a chain of instructional messages. Each message is its own
 * InstructionalMessage instance with an index and one condition to wait for: a piece event, an OK,
 * an opponent capture or a spell choice.
 */
using UnityEngine;

public class TutorialEnrage : Scenario {
	public TutorialEnrage() : base() {}
	protected override void InitializeVariables() {
		
		isTutorial = true;
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;

		sizeX = 4; 
		sizeY = 8;
		// AddPiece takes the type, two board coordinates within sizeX×sizeY and the owner; owner 1
		// is the player and 2 the opponent, matching the player numbers in the waits below.
		AddPiece(PieceType.King, 0,0, 1);
		AddPiece(PieceType.Pawn, 1,1, 1);
		AddPiece(PieceType.Bishop, 3,1, 1);
		AddPiece(PieceType.Knight, 0,4, 1);
		AddPiece(PieceType.Rook, 0,2, 2);
		AddPiece(PieceType.Rook, 0,7, 2);
		AddPiece(PieceType.Knight, 1,6, 2);
		AddPiece(PieceType.King, 3,7, 2);
		
		spells.UnlockSpell(MagicSpell.Enrage);
		spells.ModifyEnergy(2);

		tutorialPieceType = PieceType.None;	
		tutorialName = TutorialName.Enrage;
		surveyQuestionID = 5;
		specialWinCondition = SpecialWinCondition.CaptureKing;	

		pageStrings = new string[2];
		pageStrings[0] = "Enrage a chess piece\nand it can move twice\nin a single turn!";
		pageStrings[1] = "Time to visit Act Three!";

		// messageIndex counts up from 0, so the eight messages get indices 0 to 7 in setup order.
		int messageIndex = 0;
		GameObject instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select your Pawn", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Pawn, PieceEvent.Selected, 1);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Capture their Rook", messageIndex++);
		// Coordinates 0,2 pick out the opponent Rook placed there rather than the one at 0,7.
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Rook, PieceEvent.Captured, 2, 0,2);

		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Magic energy goes up by one", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK ();
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Their captures also add energy", messageIndex++);
		// Waits for the piece at 0,7, the opponent's Rook, to capture at 0,4, where the player's
		// Knight stands.
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForOpponentCapture (0,7, 0,4);

		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select the Enrage spell, below", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForMagicSpell(MagicSpell.Enrage);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select your Bishop", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Bishop, PieceEvent.Selected, 1);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Capture their Rook", messageIndex++);
		// No coordinates here: by this step the only opponent Rook left is the one that started at
		// 0,7.
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Rook, PieceEvent.Captured, 2);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Capture their King", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.King, PieceEvent.Captured, 2);

	}
	
}
