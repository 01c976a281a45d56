/*
 * Boss ability that shrinks one enemy piece and marks it withered. IsReady picks the
 * highest-valued unwithered player-1 rook, bishop or queen and keeps it for GetMove and Activate.
 * Activate spawns particles and a sound at the target. OnUpdate then scales the target down over
 * two seconds until the ability completes, and Deactivate clears the target.
 */
using UnityEngine;
using System.Collections;

public class BA_Wither : BossAbility {

	public GameObject WitherEffectParticles;

	ChessPiece targetChessPiece;
	float scaleModifier = 0.6f;
	float targetEffectTimer;
	float targetEffectTimeMax = 2f;
	Vector3 originalScale;

	void Awake() {
		hasCastingCinematic = true;
	}

	protected override void OnStart() {
		abilityName = "Wither";
		canMoveAfterComplete = true;
	}

	public override bool IsReady() {
		ArrayList targetPieces = new ArrayList();
		foreach (ChessPiece chessPiece in scenario.GetAllChessPiecesForPlayer(1)) {
			switch(chessPiece.pieceType) {
				case PieceType.Rook:
				case PieceType.Bishop:
				case PieceType.Queen:
					if (!chessPiece.IsWithered()) {
						targetPieces.Add(chessPiece);
					}
					break;
				default:
					break;
			}
		}
		// Only a strictly greater value replaces the choice, so a piece valued 0 or less is never
		// picked and the first of equal values wins.
		int bestValue = 0;
		foreach (ChessPiece chessPiece in targetPieces) {
			if (chessPiece.GetValue() > bestValue) {
				bestValue = chessPiece.GetValue();
				targetChessPiece = chessPiece;
			}
		}
		if (targetChessPiece != null) {
			return true;
		}
		return false;
	}

	public override PotentialMove GetMove() {
		if (targetChessPiece != null) {
			PotentialMove potentialMove = new PotentialMove(GetComponent<ChessPiece>(), targetChessPiece.GetX(), targetChessPiece.GetY(), targetChessPiece);
			potentialMove.SetBossAbility(true);
			return potentialMove;
		} else {
			Debug.Log("ERROR! " + gameObject.name + " tried to get a potential move on a null target!");
		}
		return null;
	}

	public override void Activate() {
		base.Activate();
		targetEffectTimer = 0f;
		originalScale = targetChessPiece.transform.localScale;
		Instantiate(WitherEffectParticles, targetChessPiece.transform.position, WitherEffectParticles.transform.rotation);
		if (AudioUI.Instance) {
			AudioUI.Instance.Play(AudioEffectName.BossWitherEffect);
		}
	}

	public override void OnUpdate() {
		if (!isComplete) {

			targetEffectTimer += Time.deltaTime;
			float targetEffectTimeRatio = targetEffectTimer / targetEffectTimeMax;

			// Scale falls linearly from 1 toward scaleModifier on x and y only; e.g. after 1 s the
			// ratio is 0.5, giving 1 - 0.4 * 0.5 = 0.8.
			float modifier = 1 - scaleModifier;
			float scale = 1 - modifier * targetEffectTimeRatio;

			float newScaleX = originalScale.x * scale;
			float newScaleY = originalScale.y * scale;
			float newScaleZ = originalScale.z;
			targetChessPiece.transform.localScale = new Vector3(newScaleX, newScaleY, newScaleZ);

			// A withered piece is skipped by later Wither targeting in IsReady.
			targetChessPiece.SetWithered(true);

			if (targetEffectTimer >= targetEffectTimeMax) {
				isComplete = true;
			}
		}
	}
	

	public override void Deactivate() {
		base.Deactivate();
		targetChessPiece = null;
	}
}
