/*
 * Declares the scenario identifiers and the ScenarioState values naming each phase a scenario
 * passes through, from loading and intros through gameplay, spells and waits to game over and
 * exit.
 */
using UnityEngine;

	public enum ScenarioID {
		Castle1,
		Castle2,
		Castle3,
		Castle4
	}
	public enum ScenarioState {
		Loading, 
		DialogStart, 
		CreateBoard, 
		AddPieces, 
		IntroHero, 
		IntroEnemy, 
		IntroFailCondition, 
		IntroWinCondition, 
        WaitingForAboutWindow,
		Gameplay,
		CastSpell,
		WaitingForMove,
		WaitingForChangePiece,
		SkipTurn,
		GameOver,
		PostGame,
		ShowPageOne,
		ExitLevel,
		WaitingToExitLevel,
		WaitingForNewPiecesToDrop,
		SurveyQuestion,
		WaitingForSurveyOK,
		BossAbility,
		SpecialMoveCinematic,
		Surrender,
		StartGame,
		Execute,
		ExecuteIntro,
		TurnStart
	}
