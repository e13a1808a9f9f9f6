using UnityEngine;

/* 
 * Specialized enums with specific values: if you update the values here, modify Android Native Wrapper accordingly.
 */

public enum GPBoardTimeSpan {
	/// <summary>
	/// Values run 0 to 2 with no gaps; add new spans at the end.
	/// </summary>
	TODAY 		= 0,
	WEEK 		= 1,
	ALL_TIME 	= 2
}
