/*
 * Stores one placement record (a piece type, board coordinates, player ID and effect) and turns it
 * into a live ChessPiece. Set fills the fields. Spawn instantiates the matching prefab from
 * ScenarioObjects, then positions the piece, assigns the player and applies the effect, in that
 * order.
 */
using UnityEngine;

public class ScenarioPiece : ScriptableObject {
	
	public PieceType pieceType;
	public int x, y;
	public int playerID;
	public PieceEffect pieceEffect;
	
	public void Set ( int playerID, PieceType pieceType, int x, int y, PieceEffect pieceEffect ) {
		this.pieceType = pieceType;
		this.x = x;
		this.y = y;
		this.playerID = playerID;
		this.pieceEffect = pieceEffect;
	}
	
	public ChessPiece Spawn ( ScenarioObjects scenarioObjects, float originX, float originY, bool dropDown ) {
		
		ChessPiece chessPiece = null;
		
		switch ( pieceType ) {
		case PieceType.Pawn:
			// Each piece is created at the world origin with its prefab's rotation, and its board
			// position is left to StartAtXY below.
			chessPiece = ((GameObject)Instantiate (scenarioObjects.Pawn, Vector3.zero, scenarioObjects.Pawn.transform.rotation)).GetComponent<ChessPiece>();
			break;
		case PieceType.Rook:
			chessPiece = ((GameObject)Instantiate (scenarioObjects.Rook, Vector3.zero, scenarioObjects.Rook.transform.rotation)).GetComponent<ChessPiece>();
			break;
		case PieceType.Knight:
			chessPiece = ((GameObject)Instantiate (scenarioObjects.Knight, Vector3.zero, scenarioObjects.Knight.transform.rotation)).GetComponent<ChessPiece>();
			break;
		case PieceType.Bishop:
			chessPiece = ((GameObject)Instantiate (scenarioObjects.Bishop, Vector3.zero, scenarioObjects.Bishop.transform.rotation)).GetComponent<ChessPiece>();
			break;
		case PieceType.Queen:
			chessPiece = ((GameObject)Instantiate (scenarioObjects.Queen, Vector3.zero, scenarioObjects.Queen.transform.rotation)).GetComponent<ChessPiece>();
			break;
		case PieceType.King:
			chessPiece = ((GameObject)Instantiate (scenarioObjects.King, Vector3.zero, scenarioObjects.King.transform.rotation)).GetComponent<ChessPiece>();
			break;
		// Any other PieceType, such as None, only logs its name here and creates no piece.
		default:
			Debug.Log ("ScenarioPiece did not recognize " + pieceType.ToString());
			break;
		}
		
		// originX, originY and dropDown are passed on unchanged, together with the stored x and y.
		chessPiece.StartAtXY (x, y, originX, originY, dropDown);
		
		chessPiece.SetPlayer ( playerID );
		
		chessPiece.SetPieceEffect ( pieceEffect );
		
		return chessPiece;
	}
}
