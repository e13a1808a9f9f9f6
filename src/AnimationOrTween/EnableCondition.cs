namespace AnimationOrTween
{
/// <summary>
/// What to do if the target game object is disabled.
/// </summary>

public enum EnableCondition
{
	/// <summary>
	/// DoNothing is 0, so an unset condition reads as DoNothing.
	/// </summary>
	DoNothing = 0,
	EnableThenPlay = 1,
	IgnoreDisabledState = 2,
}
}
