/*
 * Sets up the Upgrade tutorial on a 6×6 board: the Upgrade spell unlocked with 1 energy, the
 * player's Rook ability available and twelve instructional messages. They lead through a Rook
 * capture, a pawn sacrifice and a Knight capture, then casting Upgrade on a pawn, choosing the
 * Queen and capturing the King with it.
 */
using UnityEngine;

public class TutorialUpgrade : Scenario {
	public TutorialUpgrade() : base() {}
	protected override void InitializeVariables() {
		
		isTutorial = true;
		profileHeroPieceOnStart = PieceType.None;
		profileEnemyPieceOnStart = PieceType.None;

		sizeX = 6; 
		sizeY = 6; 
		// Owner 1 is the player with King 4,0, Rook 5,0 and pawns 4,1 and 4,4; owner 2 has Rook
		// 5,4, Knight 1,4 and King 0,5.
		AddPiece(PieceType.King, 4,0, 1);
		AddPiece(PieceType.Rook, 5,0, 1);
		AddPiece(PieceType.Pawn, 4,1, 1);
		AddPiece(PieceType.Pawn, 4,4, 1);
		AddPiece(PieceType.Rook, 5,4, 2);
		AddPiece(PieceType.Knight, 1,4, 2);
		AddPiece(PieceType.King, 0,5, 2);	
		
		spells.UnlockSpell(MagicSpell.Upgrade);
		// The third message tells the player this energy is not yet enough to Upgrade.
		spells.ModifyEnergy(1);

		SetSpecialAbilityAvailable(1, PieceType.Rook, true);

		tutorialPieceType = PieceType.None;	
		tutorialName = TutorialName.Upgrade;
		surveyQuestionID = 6;

		pageStrings = new string[2];
		pageStrings[0] = "You can Upgrade a Pawn\ninto any other kind of piece!";
		pageStrings[1] = "Now you're ready to\ntackle the Scarecrow King!";

		// Indices run 0 to 11 in setup order.
		int messageIndex = 0;
		GameObject instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select your Rook", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Rook, PieceEvent.Selected, 1);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Capture their Rook", messageIndex++);
		// The opponent's only Rook is at 5,4, sharing x coordinate 5 with the player's Rook at
		// 5,0, with 5,1 to 5,3 empty.
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Rook, PieceEvent.Captured, 2);

		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("More Magic needed to Upgrade!", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK ();
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select your Rook", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Rook, PieceEvent.Selected, 1);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Take your Pawn", messageIndex++);
		// Coordinates 4,4 name the pawn next to the opponent Rook's square, not the one at 4,1.
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Pawn, PieceEvent.Sacrificed, 1, 4,4);

		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Sacrifices increase Energy, too!", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForOK ();
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Capture their Knight", messageIndex++);
		// The Knight at 1,4 is the opponent's only one.
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Knight, PieceEvent.Captured, 2);
		
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select the Upgrade spell", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForMagicSpell(MagicSpell.Upgrade);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
        instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select one of your Pawns", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Pawn, PieceEvent.Selected, 1);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
        // The Queen's display name comes from the profile, here and in the next message.
        instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Choose the "+Profile.Instance.GetQueenName(), messageIndex++);
		// Waits on the choice of Queen as the upgrade result.
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForTransformEvent (PieceType.Queen);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
        instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Select your new "+Profile.Instance.GetQueenName(), messageIndex++);
		// This Queen can only be the upgraded pawn, since the player started with none.
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.Queen, PieceEvent.Selected, 1);
		instructionalMessage = (GameObject)Object.Instantiate(scenarioObjects.InstructionalMessage);
		instructionalMessage.GetComponent<InstructionalMessage>().SetMessage("Capture their King", messageIndex++);
		instructionalMessage.GetComponent<InstructionalMessage>().WaitForEvent (PieceType.King, PieceEvent.Captured, 2);		

	}
	
}
