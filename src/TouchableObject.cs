/*
 * Toggles a selected flag on each tap and reports the cursor to show: Deselect while selected,
 * Point otherwise.
 */
using UnityEngine;

public class TouchableObject : MonoBehaviour {
	
	public bool isSelected;
	
	public CursorType GetCursorType() {
		if (isSelected) {return CursorType.Deselect;}
		return CursorType.Point;
	}
	
	public void OnTap() {
		isSelected = !isSelected;
	}
	
	public bool IsSelected() {
		return isSelected;
	}
	
	public void Deselect() {
		isSelected = false;
	}
}
