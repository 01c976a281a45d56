/*
 * Declares enums for chess set material, which decides which player gets dark pieces, magic
 * spells, cursor shapes, commander styles and music tracks.
 */
using UnityEngine;

	public enum ChessSetMaterial {
		Light,
		Dark
	}
	public enum MagicSpell {
		None,
		Enrage,
		Freeze,
		Humble,
		Revive,
		Teleport,
		Upgrade
	}
	public enum CursorType {
		Arrow,
		Boot,
		Cancel,
		Deselect,
		Knife,
		Point,
		Sacrifice,
		Target,
		Rotate
	}
	public enum CommanderType {
		Even,
		Aggressive,
		Careful,
		Tricky
	}
	public enum MusicTrack {
		None,
		Strum,
		Title,
		GenericBattle,
		Defeat,
		Victory
	}
