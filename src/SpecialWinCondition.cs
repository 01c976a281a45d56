/// <summary>
/// Optional extra win condition; None is 0, so it is the default.
/// </summary>
public enum SpecialWinCondition {
	None,
	CaptureKing,
	ReachHomeRow,
	CaptureBoss,
	Checkmate
}
