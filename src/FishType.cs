using UnityEngine;

//鱼类型
public enum FishType
{
	Fish01 = 0,//金鱼
	Fish02,//锦鲤订婚
	Fish03,//黄金燕鱼
	Fish04,//猎剑旗鱼
	Fish05,//鬼头鱼
	Fish06,//青蛇
	Fish07,//荔枝鱼
	Fish08,//巨口刀
	Fish09,//带鱼
	Fish10,//枪乌贼
	Fish11,//鳐魔
	Fish12,//恐日母神
	Fish13,//金鲨鱼
	Fish14,//黑鲨鱼
	Fish15,//剑龙
	/// <summary>
	/// SilverShark16 equals 15, one below its suffix.
	/// </summary>
	SilverShark16,//银鲨鱼
	GoldShark17,//金鲨鱼
	HaiTun18,//海豚
	Long19,//巨龙
	BigShark20,//大白鲨
	GlodFrog,//金蟾
	Likui,//黎魁
	Wukong,//悟空
	HalfScreenFish,//半屏鱼
	FullScreenFish,//全屏鱼
	HuaFeiFish,//话费鱼
	ThreeFish,//三连鱼
	FourFish,//四连鱼
	Boss,//Boss鱼
	Nezha,//哪吒
	/// <summary>
	/// None sits mid-list at 30, not 0; Moon continues at 31.
	/// </summary>
	None,
	Moon,//妲己
	Monster,//蜃
	Longwang,//龙王
	JirRiFish,//鳖
	Ship,//海盗船
};
