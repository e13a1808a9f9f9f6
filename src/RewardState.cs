/// <summary>
/// Reward states: not got is 0, can get 1 and already got 2.
/// </summary>
public enum RewardState 
{
	UnGet =0,
	CanGet = 1,
	HaveGet = 2
}
