using UnityEngine;

/// <summary>
/// Raises this water surface by riseHeight over riseTime seconds, then lowers it again, for ever.
/// flowDirection is 1 while rising and -1 while falling; GetDistancePercentage tells how far along
/// the current direction the water is, from 0 to 1.
/// </summary>
public class SimpleWater : MonoBehaviour {
	
	public float riseHeight = 0.1f;
	public float riseTime = 5.0f;
	public int flowDirection = 1;
	
	private float lowY;
	private float timer;
	
	void Awake() {
		lowY = transform.position.y;
	}
	
	void Update() {
		timer += Time.deltaTime;
		if (timer >= riseTime) {
			timer -= riseTime;
			flowDirection = -flowDirection;
		}
		float height = riseHeight * GetDistancePercentage();
		if (flowDirection == -1) {
			height = riseHeight - height;
		}
		transform.position = new Vector3(transform.position.x, lowY + height, transform.position.z);
	}
	
	public float GetDistancePercentage() {
		return timer / riseTime;
	}
}
