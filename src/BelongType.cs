/// <summary>
/// Owner kinds: none, own, other or robot, stored as 0 to 3.
/// </summary>
public enum BelongType
{
	None = 0,
	Own = 1,
	Other = 2,
	Robot = 3
}
