/*
 * Collects per-level gameplay counters and passes playtime, moves, win, loss and restart figures
 * to Profile.Instance.LogEvent under the current scene name. Piece counts are kept per player in
 * two-slot arrays. StartGameplay copies the starting counts into the remaining counts, so starting
 * pieces must be added before it is called and removals made afterwards.
 */
using UnityEngine;

public class Metrics : MonoBehaviour {
	private static Metrics instance = null;
	public static Metrics Instance
	{
	    get
	    {
			if (instance == null)
			{
				GameObject go;
				go = new GameObject();
				instance = go.AddComponent<Metrics>();
				go.name = "Metrics";
			}

			return instance;
		}
	}
	
	// Gameplay
	private string levelName;
	private float levelStartTime;
	private int levelPlayTime;
	private int levelMoves;
	/// <summary>
	/// The index is playerID minus one: slot 0 is read as allies, slot 1 as enemies. Starting
	/// counts accumulate and StartGameplay does not reset them.
	/// </summary>
	private int[] startingPieces;
	private int[] remainingPieces;
	private int piecesSacrificed;
	private int spellsCast;
	
	void Awake()
	{
		startingPieces = new int[2];
		remainingPieces = new int[2];
	}
	
	public void StartGameplay()
	{
		levelName = Application.loadedLevelName;
		levelStartTime = Time.timeSinceLevelLoad;
		levelMoves = 0;
		remainingPieces[0] = startingPieces[0];
		remainingPieces[1] = startingPieces[1];
	}
	
	public void EndGameplay(bool playerWon)
	{
		// Whole seconds since StartGameplay, truncated: a start at 2.4 and an end at 65.9 give 63.
		levelPlayTime = (int)(Time.timeSinceLevelLoad - levelStartTime);
		
		if (playerWon)
		{
			RecordData("playtime win", levelPlayTime);
			RecordData("moves win", levelMoves);
			RecordData("win", 1);
		}
		else
		{
			RecordData("playtime lose", levelPlayTime);
			RecordData("moves lose", levelMoves);
			RecordData("lose", -1);
		}
	}
	
	public void RestartLevel()
	{
		RecordData("restart", 0);
	}
	
	public void AddPlayerMove()
	{
		levelMoves++;
	}
	
	private void RecordData(string action, int value)
	{
		Profile.Instance.LogEvent(levelName, action, value);
	}
	
	private void RecordData(string itemName, bool itemValue)
	{
		itemName = levelName + ": " + itemName;
	}
	
	public void AddStartingPiece(int playerID)
	{
		startingPieces[playerID - 1]++;
	}
	
	public void RemovePiece(int playerID)
	{
		remainingPieces[playerID - 1]--;
	}
	
	public void NotePieceSacrified()
	{
		piecesSacrificed++;
	}
	
	public void NoteSpellCast()
	{
		spellsCast++;
	}
	
	public string GetPostGameStats()
	{
		string returnString = string.Empty;
		
		returnString += "Moves to complete: " + levelMoves;
		// With starting {8, 6} and remaining {5, 2}, this reports 4 enemies captured and 3 allies
		// lost.
		returnString += "\nEnemies Captured: " + (startingPieces[1] - remainingPieces[1]);
		returnString += "\nAllies Lost: " + (startingPieces[0] - remainingPieces[0]);
		
		return returnString;
	}
	
	public int GetLevelMoves()
	{
		return levelMoves;
	}
	
	public float GetPiecesRetainedPercentage()
	{
		// Returns a fraction, not a percentage: 5 of 8 remaining gives 0.625.
		float piecesRetained = (float)remainingPieces[0] / (float)startingPieces[0];
		
		Debug.Log ("GetPiecesRetainedPercentage: " + piecesRetained);
		
		return piecesRetained;
	}
	
	public int GetEnemyRemaining()
	{
		return remainingPieces[1];
	}
}
