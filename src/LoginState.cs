/// <summary>
/// Login modes: first login is 0, quick login 1 and account login 2.
/// </summary>
public enum LoginState
{
	kFirstLogin = 0,
	kQuickLogin = 1,
	kAccountLogin = 2
}
