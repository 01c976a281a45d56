/*
 * Declares shared game enums: crown styles, sound effect names played through AudioUI, piece
 * status effects, piece events that tutorial steps wait on, and piece types, where None stands for
 * no piece.
 */
using UnityEngine;

public enum CrownType {
	None,
	Bar,
	IronCross,
	Ring
}

public enum AudioEffectName {
	None,
	Capture,   //effect
	CastSpell,   //effect
	Deselect,  //effect
	Land,  //effect	
	ReverseSweep,  //effect
	Sacrifice,  //effect
	Select,  //effect
	Sweep,  //effect
	Woodslide,  //effect
	Swoosh,  //effect
	Thump,  //effect
	SlideStop,
	CastEnrage,
	CastUpgrade,
    BossRiptide,
    BossWither,
	BossWitherEffect,
	BossRiptideEffect,
	RookSpecialClosing,
	RookSpecialFiring,
	RookSpecialOpening,
	DoubleBell,
	HeavySlam,
	Whack,
	BoomShake
}
public enum PieceEffect {
	None,
	Withered,
	Sick
}	
public enum PieceEvent {
	None,
	Selected,
	Captured,
	Sacrificed,
	Deselected,
	Teleported,
	Transformed
}
public enum PieceType {
	None,
	Pawn,
	Rook,
	Knight,
	Bishop,
	Queen,
	King,
	Boss
}
