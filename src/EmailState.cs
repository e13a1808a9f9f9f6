/// <summary>
/// Mail states stored as 0 unread, 1 read and 2 got.
/// </summary>
public enum EmailState
{
	UnRead	= 0,
	Read = 1,
	Get = 2
}
