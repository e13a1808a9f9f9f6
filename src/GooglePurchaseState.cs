/// <summary>
/// Purchase states PURCHASED, CANCELED and REFUNDED, valued 0 to 2 in order.
/// </summary>
public enum GooglePurchaseState
{
	PURCHASED,
	CANCELED,
	REFUNDED
}
