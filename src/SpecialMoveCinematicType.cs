/// <summary>
/// Special-move cinematic kinds; with no None member, default is Enrage (0).
/// </summary>
public enum SpecialMoveCinematicType {
	Enrage,
	Riptide,
	Upgrade,
	Wither
}
