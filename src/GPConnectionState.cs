/*
 * Connection states from unconfigured to connected, valued 0 to 3 in order.
 */
using UnityEngine;

public enum GPConnectionState {
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}
