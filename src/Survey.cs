/*
 * Holds ten fixed feedback survey questions and returns their parts by index. Each entry is a
 * tab-separated string: title, question text, then three answers ordered from most negative to
 * most positive. The lazily created singleton builds its own GameObject. Unity runs Awake during
 * AddComponent, so the questions are filled in before Instance returns.
 */
using UnityEngine;

public class Survey : MonoBehaviour
{
    private string[] questions;

    private static Survey instance = null;
    /// <summary>
    /// Creates a GameObject named Survey on first access; later calls return the same component.
    /// </summary>
    public static Survey Instance
    {
        get
        {
            if ( instance == null )
            {
                GameObject obj = new GameObject();
                instance = obj.AddComponent< Survey >();
                obj.name = "Survey";
            }
            return instance;
        }
    }

	// Use this for initialization
	void Awake () {
        // Valid ids for the getters below are 0 to 9; any other id throws an index exception.
        questions = new string[10];

        questions[0] =
            "Chess Experience\t" +
            "What's your experience with chess?\t" +
            "I don't know much\t" +
            "I like to play\t" +
            "I take it seriously";

        questions[1] =
            "First Impression\t" +
            "What's your first impression?\t" +
            "Not good\t" +
            "Average\t" +
            "Thumbs up!";

        questions[2] =
            "Piece Aesthetics\t" +
            "What do you think of the chess pieces?\t" +
            "I'd prefer real characters\t" +
            "Too plain looking\t" +
            "Works for me!";

        questions[3] =
            "Ability Comprehension\t" +
            "Do you understand how abilities work?\t" +
            "Nope!\t" +
            "I think so\t" +
            "Yep!";

        questions[4] =
            "Ability Impression\t" +
            "What do you think of special abilities?\t" +
            "Not a fan\t" +
            "They've got promise\t" +
            "Pretty cool!";

        questions[5] =
            "Magic Comprehension\t" +
            "Do you understand how magic works?\t" +
            "Uh... no\t" +
            "Kind of\t" +
            "Got it!";

        questions[6] =
            "Magic Impression\t" +
            "What do you think of magic spells?\t" +
            "No sir, I don't like 'em\t" +
            "I don't know yet\t" +
            "Super sweet. Dig 'em.";

        questions[7] =
            "Background Art\t" +
            "What did you think of the scenery?\t" +
            "I'd prefer a different look\t" +
            "Needs more polish\t" +
            "I like the style";

        questions[8] =
            "Art Style\t" +
            "What did you think of the art style?\t" +
            "Not a fan\t" +
            "It's a decent start\t" +
            "I like it";

        questions[9] =
            "Overall Impression\t" +
            "Did you enjoy the demo?\t" +
            "Good effort, but no\t" +
            "It has promise\t" +
            "Yeah, I want more!";
	}

    public string GetTitleOfQuestionID( int id )
    {
        // Each getter splits the string again on every call; nothing is cached.
        string[] values = questions[ id ].Split( '\t' );
        return values[0];
    }

    public string GetTextOfQuestionID( int id )
    {
        string[] values = questions[ id ].Split( '\t' );
        return values[1];
    }

    public string GetAnswerForQuestionID( int id, int answerID )
    {
        string[] values = questions[ id ].Split( '\t' );
        // answerID is offset by 1, so answerID 1 gives index 2 (the first answer) and 3 gives
        // index 4 (the last); 0 returns the question text.
        return values[ 1 + answerID ];
    }
}
