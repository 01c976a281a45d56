/*
 * Shows one victory star slot placed by SetPosition. After FillStar, it spawns a VictoryStarFull
 * on top once its entrance animation stops and a delay based on position runs out. SetPosition
 * must come first, because FillStar reads position for the delay.
 */
using UnityEngine;

public class VictoryStar : MonoBehaviour {
	public float sideStarOffsetX;
	public float sideStarOffsetY;
	public float sideStartRotationZ;
	public float fillStarBaseDelay;
	
	public GameObject VictoryStarFull;
	
	private AnimatedMenuItem animatedMenuItem;
	private bool waitingToFillStar;
	private float delayToFillStar;
	
	private GameObject _victoryStarFull;
	private int position;
	
	/// <summary>
	/// Positions 1 and 3 are the side stars, shifted out and down and tilted in opposite
	/// directions; any other value keeps the prefab's placement.
	/// </summary>
	public void SetPosition(int newPosition) {
		position = newPosition;
		if(position == 1) {
			transform.position += Vector3.left * sideStarOffsetX;
			transform.position += Vector3.down * sideStarOffsetY;
			transform.Rotate(Vector3.back * sideStartRotationZ);
		}
		if(position == 3) {
			transform.position += Vector3.right * sideStarOffsetX;
			transform.position += Vector3.down * sideStarOffsetY;
			transform.Rotate(Vector3.back * -sideStartRotationZ);
		}
		gameObject.name = "VictoryStar " + position;
	}
	
	/// <summary>
	/// The delay scales with position: a base of 0.5 gives 0.5, 1.0 and 1.5 s for stars 1 to 3, so
	/// they fill one after another.
	/// </summary>
	public void FillStar() {
		waitingToFillStar = true;
		delayToFillStar = fillStarBaseDelay * position;
		animatedMenuItem = GetComponent <AnimatedMenuItem>();
	}

	// Update is called once per frame
	void Update () {
		// The countdown pauses while the AnimatedMenuItem is still moving.
		if(waitingToFillStar &&  !animatedMenuItem.IsMoving()) {
			delayToFillStar -= Time.deltaTime;
			if(delayToFillStar <= 0) {
				waitingToFillStar = false;
				AudioUI.Instance.Play(AudioEffectName.HeavySlam);
				_victoryStarFull = (GameObject)(Instantiate(VictoryStarFull, new Vector3(transform.position.x, transform.position.y, VictoryStarFull.transform.position.z), transform.rotation));
			}
		}
	}
	
	/// <summary>
	/// Also removes the spawned full star, which was instantiated as a separate object rather than
	/// a child.
	/// </summary>
	public void Die() {
		if(_victoryStarFull) {
			Destroy (_victoryStarFull);
		}
		Destroy(this.gameObject);
	}
}
