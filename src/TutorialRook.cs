/*
 * Sets up the Rook tutorial on a 3×7 board with the player's Rook and two pawns against a lone
 * King, the Rook's special ability available, and three messages: select the Rook, sacrifice a
 * pawn, capture the King.
 */
using UnityEngine;

public class TutorialRook : Scenario {
	public TutorialRook() : base() {}
	protected override void InitializeVariables() {
		
		isTutorial = true;
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;

		sizeX = 3; 
		sizeY = 7;
		AddPiece(PieceType.Rook, 1,1, 1);
		AddPiece(PieceType.Pawn, 0,2, 1);
		AddPiece(PieceType.Pawn, 2,0, 1);
		// The opponent has only this King, at 1,5.
		AddPiece(PieceType.King, 1,5, 2);
		SetSpecialAbilityAvailable(1, PieceType.Rook, true);

		tutorialPieceType = PieceType.Rook;	
		tutorialName = TutorialName.Rook;
		surveyQuestionID = 4;
		
		pageStrings = new string[2];
		pageStrings[0] = "The Rook can launch\na nearby Pawn across\nthe board!";
		pageStrings[1] = "Now you're ready to rush\nthe Harbor!";
		
		int messageIndex = 0;
		GameObject instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select your Rook", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Rook, PieceEvent.Selected, 1);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Take one of your nearby Pawns", messageIndex++);
		// No coordinates are given, so neither of the player's pawns, at 0,2 and 2,0, is singled
		// out.
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Pawn, PieceEvent.Sacrificed, 1);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select their King and fire away!", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.King, PieceEvent.Captured, 2);

		// Stores the message count, 3 here.
		instructionalMessagesRemaining = messageIndex;
	}
	
}
