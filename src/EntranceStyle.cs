/*
 * Lists the directions, or a pop, by which an element can enter.
 */
using UnityEngine;

	public enum EntranceStyle {
		FromLeft,
		FromRight, 
		FromBottom,
		FromTop,
		Pop
	}
