using UnityEngine;

public enum UniWebViewOrientation
{
	/// <summary>
	/// Portrait is 0, so it is the default orientation value.
	/// </summary>
	Portrait = 0,
	LandScape = 1,
}
