/// <summary>
/// Optional extra fail condition; None is 0, so it is the default.
/// </summary>
public enum SpecialFailCondition {
	None,
	HomeRow,
}
