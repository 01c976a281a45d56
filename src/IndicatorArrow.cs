/*
 * Keeps an arrow bouncing next to a scene object on screen. PointAtGameObjectInScene stores a
 * world point above the target's mesh, and FixedUpdate projects that point to the screen each
 * step, shifts it into an 800×600 frame centred on the screen and adds a diagonal bounce.
 */
using UnityEngine;

public class IndicatorArrow : MonoBehaviour {
	
	public Vector3 worldPosition;
	private Vector3 basePosition;
	private float bounceDistance = 8;
	public void PointAtGameObjectInScene(GameObject targetObject) {
		
		Bounds meshBounds = targetObject.GetComponent<MeshFilter>().mesh.bounds;
		worldPosition = targetObject.transform.position;
		worldPosition += Vector3.up * meshBounds.center.z; //vertical pivot, no orient
        worldPosition += Vector3.up * (meshBounds.extents.z * targetObject.transform.localScale.z); //local unit size
		worldPosition += Vector3.forward * (meshBounds.extents.y*targetObject.transform.localScale.y) * 0.75f;
		
	}
	
    void FixedUpdate() {

        Vector2 onScreenPosition = Camera.main.WorldToScreenPoint(worldPosition);

        float xPosOffset = -((Screen.width - 800)*0.5f);
        float yPosOffset = -((Screen.height - 600)*0.5f);
        float xPos = xPosOffset + onScreenPosition.x + transform.localScale.x*0.5f;
        float yPos = yPosOffset + onScreenPosition.y + transform.localScale.y*0.5f;

        basePosition = new Vector3(xPos + bounceDistance, yPos + bounceDistance, transform.position.z);

        // One bounce cycle per second, moving up to 8 units either way on both axes at once.
        float bounceLerp = Mathf.Sin(Time.timeSinceLevelLoad * 2 * (Mathf.PI)) * bounceDistance;
        transform.position = new Vector3(basePosition.x + bounceLerp, basePosition.y + bounceLerp, basePosition.z);
	}
}
