namespace AnimationOrTween
{
/// <summary>
/// Should the animation be disabled (after it's finished animating)?
/// </summary>

public enum DisableCondition
{
	/// <summary>
	/// Signs mirror Direction: -1 pairs with Reverse and 1 with Forward.
	/// </summary>
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}
}
