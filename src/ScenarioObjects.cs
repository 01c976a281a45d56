/*
 * Holds Inspector-assigned board materials and prefab references that scenario code reads.
 * ScenarioPiece.Spawn instantiates the six piece prefabs by PieceType, and the castle scenarios
 * instantiate InstructionalMessage for each tutorial step.
 */
using UnityEngine;

public class ScenarioObjects : MonoBehaviour {
	
	public Material BoardMaterialDark;
	public Material BoardMaterialLight;
	
	/// <summary>
	/// Spawn reads only these six piece fields, so each one must be assigned for every PieceType a
	/// scenario places.
	/// </summary>
	public GameObject Pawn;
	public GameObject Rook;
	public GameObject Knight;
	public GameObject Bishop;
	public GameObject Queen;
	public GameObject King;
	
	public GameObject AboutPiece;
	public GameObject AboutCondition;
	public GameObject AudioUI;
	public GameObject BoardSpace;
	public GameObject ButtonGeneric;
	public GameObject ButtonOK;
	public GameObject ButtonSilver;
	public GameObject ChangePiece;
	public GameObject CheckmateRibbon;
	public GameObject Commander;
	public GameObject CrownBase;
	public GameObject IndicatorArrow;
	/// <summary>
	/// Each message step in a scenario instantiates its own copy of this prefab.
	/// </summary>
	public GameObject InstructionalMessage;
	public GameObject MusicManager;
	public GameObject OptionsMenuIcon;
	public GameObject RestartIcon;
	public GameObject ScenarioCompleteRibbon;
	public GameObject SideCard;
	public GameObject SkipScenarioIcon;
	public GameObject SpecialAbilityGameUI;
	public GameObject Spells;
	public GameObject SurveyQuestion;
	public GameObject SystemMessage;
	public GameObject TextCard;
	public GameObject TextTitle;
	public GameObject VictoryCard;
	public GameObject VictoryStar;
	
	public GameObject CINE_Enrage;
	public GameObject CINE_RiptideCast;
	public GameObject CINE_Upgrade;
	public GameObject CINE_WitherCast;
	
}
