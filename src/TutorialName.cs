/// <summary>
/// Tutorials: Basics (0), then six chess piece types, then six further topics.
/// </summary>
public enum TutorialName {
    Basics, Pawn, Rook, Knight, Bishop, Queen, King,
    Enrage, Freeze, Humble, Revive, Teleport, Upgrade
}
