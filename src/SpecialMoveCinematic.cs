using UnityEngine;

/// <summary>
/// The cutscene of a special move (Enrage, Upgrade, Riptide, Wither): the board camera sweeps
/// around the watched piece for duration seconds, then the cinematic reports complete and the
/// scenario snaps the camera back.
/// </summary>
public class SpecialMoveCinematic : MonoBehaviour {
	
	public float duration = 2.0f;
	public float distance = 3.0f;
	public float height = 1.5f;
	public float sweepRotation = 90.0f;
	public float rollRotation = 0.0f;
	
	private ChessPiece target;
	private float timer;
	
	public void WatchTarget(ChessPiece targetChessPiece) {
		target = targetChessPiece;
		transform.position = target.transform.position;
		GameObject.Find("BoardCamera").GetComponent<BoardCamera>().CinematicRotationAroundPosition(target.gameObject, distance, height, target.transform.position + Vector3.up * 0.5f, sweepRotation, duration, rollRotation);
	}
	
	public void Process() {
		timer += Time.deltaTime;
	}
	
	public bool IsComplete() {
		return timer >= duration;
	}
}
