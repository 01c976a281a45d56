using UnityEngine;

/// <summary>
/// Screen sums for the 800x600 menu layout, where one unit is one pixel and the layout is centred
/// on larger screens: the screen edges, a share of the screen, and anchored positions.
/// </summary>
public class CodeHelp {
	
	private static CodeHelp instance;
	public static CodeHelp Instance {
		get {
			if (instance == null) {
				instance = new CodeHelp();
			}
			return instance;
		}
	}
	
	public float ScreenEdgeLeft() {
		return -((Screen.width - 800) * 0.5f);
	}
	
	public float ScreenEdgeRight() {
		return 800.0f + ((Screen.width - 800) * 0.5f);
	}
	
	public float ScreenEdgeBottom() {
		return -((Screen.height - 600) * 0.5f);
	}
	
	private float ScreenEdgeTop() {
		return 600.0f + ((Screen.height - 600) * 0.5f);
	}
	
	/// <summary>
	/// e.g. 0.5 is the middle of the screen.
	/// </summary>
	public float GetScreenPctX(float pct) {
		return ScreenEdgeLeft() + Screen.width * pct;
	}
	
	public float GetScreenPctY(float pct) {
		return ScreenEdgeBottom() + Screen.height * pct;
	}
	
	/// <summary>
	/// The anchor's point on the screen, moved inwards by x from a left or right edge and by y from
	/// a top or bottom edge; in the centre column or row the offset is added.
	/// </summary>
	public Vector3 GetScreenAnchorPosition(TextAnchor anchor, float x, float y, float z) {
		float posX;
		float posY;
		switch (anchor) {
		case TextAnchor.UpperLeft: case TextAnchor.MiddleLeft: case TextAnchor.LowerLeft:
			posX = ScreenEdgeLeft() + x;
			break;
		case TextAnchor.UpperRight: case TextAnchor.MiddleRight: case TextAnchor.LowerRight:
			posX = ScreenEdgeRight() - x;
			break;
		default:
			posX = GetScreenPctX(0.5f) + x;
			break;
		}
		switch (anchor) {
		case TextAnchor.UpperLeft: case TextAnchor.UpperCenter: case TextAnchor.UpperRight:
			posY = ScreenEdgeTop() - y;
			break;
		case TextAnchor.LowerLeft: case TextAnchor.LowerCenter: case TextAnchor.LowerRight:
			posY = ScreenEdgeBottom() + y;
			break;
		default:
			posY = GetScreenPctY(0.5f) + y;
			break;
		}
		return new Vector3(posX, posY, z);
	}
	
	/// <summary>
	/// Places an object of that scale (its x,y is its centre) fully on screen at the anchor.
	/// </summary>
	public Vector3 GetScreenAnchorPosition(TextAnchor anchor, Vector3 scale, float z) {
		float x = scale.x * 0.5f;
		float y = scale.y * 0.5f;
		if (anchor == TextAnchor.UpperCenter || anchor == TextAnchor.MiddleCenter || anchor == TextAnchor.LowerCenter) {
			x = 0.0f;
		}
		if (anchor == TextAnchor.MiddleLeft || anchor == TextAnchor.MiddleCenter || anchor == TextAnchor.MiddleRight) {
			y = 0.0f;
		}
		return GetScreenAnchorPosition(anchor, x, y, z);
	}
}
