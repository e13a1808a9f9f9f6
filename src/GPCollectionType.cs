/*
 * Scope of a collection: GLOBAL is 0 and FRIENDS is 1.
 */
using UnityEngine;

public enum GPCollectionType {
	GLOBAL,
	FRIENDS
}
