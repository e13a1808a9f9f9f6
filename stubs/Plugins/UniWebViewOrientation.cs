// UniWebView's orientation enum, the package's own fragment that was in src/: the UniWebView stand-in beside it uses it.
using UnityEngine;

public enum UniWebViewOrientation
{
	/// <summary>
	/// Portrait is 0, so it is the default orientation value.
	/// </summary>
	Portrait = 0,
	LandScape = 1,
}
