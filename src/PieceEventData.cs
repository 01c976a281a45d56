/// <summary>
/// Holds one piece event, recording the piece, its type, event kind, spell and owning player, plus
/// a debug line.
/// </summary>
public class PieceEventData{
	public ChessPiece chessPiece;
	
	public PieceType pieceType;
	public PieceEvent pieceEvent;
	public MagicSpell magicSpell;
		
	public int ownedByPlayerID;
	
	public string GetDebugString()
	{
		return "PieceType: " + pieceType.ToString() + ". OwnedBy: " + ownedByPlayerID.ToString() + ". PieceEvent: " + pieceEvent.ToString() + ". MagicSpell: " + magicSpell.ToString();
	}
}
