/*
 * Declares enums naming demo menu options, demo menu locations and about or summary text entries.
 */
using UnityEngine;

public enum DemoMenuOption {
    None,
	Intro,
	Abilities,
	Magic
}
public enum DemoMenuName {
	Castle,
	Harbor,
	Granary
}
public enum DemoAboutText {
	About1,
	Summary1,
	About2,
	Summary2,
	About3,
	Summary3,
	AboutMagic,
	AboutAbilities,
	AboutChessHeroes
}
