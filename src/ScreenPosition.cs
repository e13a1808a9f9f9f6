using UnityEngine;

/*
 * Each alignment value represent the relative position of the banner in the screen. 
 * Actually, the position on the X axis (horizontal) will be "Left", "Middle" or "Right" while the position on the Y axis (vertical) will be "Upper", "Middle" or "Lower".
 * Possible values are: UpperLeft, UpperMiddle, UpperRight, Left, Middle, Right, LowerLeft, LowerMiddle and LowerRight.
 * */
public enum ScreenPosition {
	/// <summary>
	/// Row-major 3x3 grid: value / 3 gives the row and value % 3 the column, so LowerMiddle is 7.
	/// </summary>
	UpperLeft,
	UpperMiddle,
	UpperRight,
	Left,
	Middle,
	Right,
	LowerLeft,
	LowerMiddle,
	LowerRight
}
