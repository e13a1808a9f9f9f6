/// <summary>
/// Profile picture sizes; members take default values 0 to 3 in order.
/// </summary>
public enum FacebookProfileImageSize
{
	large,
	normal,
	small,
	square
}
