namespace AnimationOrTween
{
/// <summary>
/// Which direction to animate the animation as. Reverse is typically used to play the animation in the opposite direction.
/// </summary>

public enum Direction
{
	/// <summary>
	/// Reverse and Forward are negatives of each other; Toggle, 0, is the default.
	/// </summary>
	Reverse = -1,
	Toggle	= 0,
	Forward = 1,
}
}
