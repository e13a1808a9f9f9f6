/// <summary>
/// Two bullet movement kinds: bLine is 0 and bLoop is 1.
/// </summary>
public enum BulletMoveType
{
	bLine = 0,
	bLoop = 1
}
