//玩家位置枚举
public enum PlayerPosition
{
	/// <summary>
	/// Only two positions; kTop is 0 and therefore the default.
	/// </summary>
	kTop = 0,		//上面
	kBottom = 1,	//下面
};
