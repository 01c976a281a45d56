/*
 * Shows a survey question with three answers. Each SurveyAnswer child sends its inspector-set ID
 * to the root's SurveyQuestion when tapped. The first answer is saved to the Profile, every answer
 * collider is turned off and the panel slides out. Then the Scenario, or if none exists the
 * SceneMenu, is told to continue.
 */
using UnityEngine;

public class SurveyAnswer : MonoBehaviour {
	public int answerID = 0; // set each in inspector so that each is 1,2,3	
	
	public void OnTap() {
		transform.root.GetComponent<SurveyQuestion>().SetAnswer(answerID);
	}
}

public class SurveyQuestion : MonoBehaviour {
	
	private bool isAnswered = false;
	private int questionID;

	public void ShowQuestionID(int questionID) {
		this.questionID = questionID;
		transform.Find("Question Text").GetComponent<TextMesh>().text = "<color=white>" + Survey.Instance.GetTextOfQuestionID(questionID) + "</color>";		
		transform.Find("Question Shadow").GetComponent<TextMesh>().text = "<color=#3c3625>" + Survey.Instance.GetTextOfQuestionID(questionID) + "</color>";
		// Also writes uncoloured text into the first TextMesh found among the children.
		GetComponentInChildren<TextMesh>().text = (Survey.Instance.GetTextOfQuestionID(questionID));
		AddAnswer(1);
		AddAnswer(2);
		AddAnswer(3);
	}
	
	private void AddAnswer(int answerID) {
		transform.Find("Answer " + answerID +" Text").GetComponent<TextMesh>().text = "<color=white>" + Survey.Instance.GetAnswerForQuestionID(questionID, answerID) + "</color>";
	}
	
	public void SetAnswer(int answerID) {

		// The flag keeps a second answer from being recorded or a second continue being sent.
		if (!isAnswered) {
			Profile.Instance.AnswerSurveyQuestion(questionID, answerID);
			isAnswered = true;
			
			transform.Find("Answer 1 Collision").collider.enabled = false;
			transform.Find("Answer 2 Collision").collider.enabled = false;
			transform.Find("Answer 3 Collision").collider.enabled = false;
			
			GetComponent<AnimatedMenuItem>().moveTime = 0.5f;
			GetComponent<AnimatedMenuItem>().ExitStage();
			
			if (GameObject.Find("Scenario")) {
				GameObject.Find("Scenario").GetComponent<Scenario>().ButtonOKTapped();	
			} else if (GameObject.Find("SceneMenu")) {
				GameObject.Find("SceneMenu").GetComponent<SceneMenu>().SurveyQuestionAnswered();
			}
		}
	}
	
}
