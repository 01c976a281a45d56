/// <summary>
/// Scene progress states in order; Locked is 0, so it is the default.
/// </summary>
public enum SceneStatus {
	Locked,
	Unlocked,
	Played,
	Completed,
}
