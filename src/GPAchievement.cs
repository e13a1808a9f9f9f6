/*
 * Achievement kinds, standard or incremental, and their three visibility states.
 */
using UnityEngine;

public enum GPAchievementType {
	TYPE_STANDARD,
	TYPE_INCREMENTAL
}

public enum GPAchievementState {
	STATE_UNLOCKED,
	STATE_REVEALED,
	STATE_HIDDEN
}
