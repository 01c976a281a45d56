/// <summary>
/// Names every scene; CAPITAL, COUNTRY and INVASION each precede six others, then TITLE.
/// </summary>
public enum SceneName {
	CAPITAL, Castle, Gate, Stables, Temple, Throne, Catacombs,
	COUNTRY, Cave, Desert, Fields, Forest, Harbor, Mountain,
	INVASION, DarkThrone, Granary, Graveyard, LavaCave, Ruins, Town,
	TITLE
}
