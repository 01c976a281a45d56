/*
 * Base for boss special abilities, whose subclasses store a target in IsReady for GetMove and
 * Activate to use and set isComplete in OnUpdate. Start finds the Scenario and ScenarioObjects
 * objects by name before calling OnStart, so subclass setup can rely on them.
 */
using UnityEngine;

public class BossAbility : MonoBehaviour {

	public SpecialMoveCinematicType specialMoveCinematicType;

	protected bool hasCastingCinematic;
	protected bool isComplete;
	protected Scenario scenario;
	protected ScenarioObjects scenarioObjects;
	protected SystemMessage systemMessage;
	protected bool canMoveAfterComplete = true;
	protected string abilityName = "Unknown Ability";

	void Start() {
		scenario = GameObject.Find("Scenario").GetComponent<Scenario>();
		scenarioObjects = GameObject.Find("ScenarioObjects").GetComponent<ScenarioObjects>();
		OnStart();
	}

	public bool HasCastingCinematic() {
		return hasCastingCinematic;
	}

	public bool IsComplete() {
		return isComplete;
	}

	public bool CanMoveAfterComplete() {
		return canMoveAfterComplete;
	}

	public SpecialMoveCinematicType GetSpecialMoveCinematicType() {
		return specialMoveCinematicType;
	}

	protected virtual void OnStart() {}

	public virtual bool IsReady() {
		return false;
	}

	public virtual PotentialMove GetMove() {
		return null;
	}

	/// <summary>
	/// An ability with a casting cinematic shows no name banner; otherwise the banner stays until
	/// Deactivate calls ExitStage on it.
	/// </summary>
	public virtual void Activate() {
		if (!hasCastingCinematic) {
			ShowText(abilityName);
		}
		isComplete = false;
	}

	public virtual void OnUpdate() {
		if (!isComplete) {
			isComplete = true;
		}
	}

	public virtual void Deactivate() {
		if (systemMessage) {
			systemMessage.ExitStage();
		}
	}

	protected void ShowText(string text) {
		systemMessage = ((GameObject) Instantiate(scenarioObjects.SystemMessage)).GetComponent<SystemMessage>();
		systemMessage.SetText(text);
		systemMessage.HideButtonOK();
	}
}
