/*
 * A lazily created singleton that survives scene loads and maps the current scene name to the next
 * trailer scene. Unlisted scene names load nothing. The HarborKnight scene instead starts a black
 * fade and loads the next scene from a coroutine one second later.
 */
using UnityEngine;
using System.Collections;

public class TrailerSequence : MonoBehaviour 
{
	private static TrailerSequence instance = null;
	
	public static TrailerSequence Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject newGameObject = new GameObject();
				instance = newGameObject.AddComponent<TrailerSequence>();
				newGameObject.name = "TrailerSequence";
				
				// Without this, the singleton would be destroyed on the next scene load, along
				// with any coroutine it runs.
				DontDestroyOnLoad(newGameObject);
			}
			
			return instance;
		}
	}
	
	public void LoadNextLevel()
	{
		switch (Application.loadedLevelName)
		{
		case "A0 Brasatro":
			Application.LoadLevel("A1 Kingdom");
			break;
		case "A5 Title":
			Application.LoadLevel("B1 Pawn Then King");
			break;
		case "B2 King Cap Pawn":
			Application.LoadLevel("B3 Pawn Cap Bishop");
			break;
		case "B3 Pawn Cap Bishop":
			Application.LoadLevel("C1 Rook Special");
			break;
		case "C1 Rook Special":
			Application.LoadLevel("C2 King");
			break;
		case "C2 King":
			Application.LoadLevel("C3 Queen Enrage");
			break;
		case "C3 Queen Enrage":
			Application.LoadLevel("C5 HarborKnight");
			break;
		case "C5 HarborKnight":
			// add delay to look at Start game button
			GameObject.Find("TransitionObjects").GetComponent<TransitionObjects>().LoadTransition
				(TransitionType.FadeBlack, true, 1.0f);
            StartCoroutine(LoadLevelAfterDelay(1.0f, "D1 Pawn King"));
			break;
		case "D1 Pawn King":
			Application.LoadLevel("D2 Harbor King");
			break;
		case "D2 Harbor King":
			Application.LoadLevel("D3 Scarecrow King");
			break;
		case "D3 Scarecrow King":
			Application.LoadLevel("D4 Castle Antler");
			break;
		}
	}
    
    private IEnumerator LoadLevelAfterDelay(float delay, string levelName)
    {
        // WaitForSeconds counts scaled time, and the time scale is reset to 1 before the load.
        yield return new WaitForSeconds(delay);
        Time.timeScale = 1.0f;
        Application.LoadLevel(levelName);
    }
}
