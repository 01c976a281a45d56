/// <summary>
/// Transition kinds; None is 0, so an unset field means None.
/// </summary>
public enum TransitionType {
	None,
	FadeWhite,
	FadeBlack,
	ToBattle,
}
