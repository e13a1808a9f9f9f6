/// <summary>
/// Screen parts as single bit values, from FirstLogin at 1 &lt;&lt; 1 to Email at 1 &lt;&lt; 25,
/// with bit 0 unused and Ready as 0, the empty state. The Window members OR several parts together,
/// so a part can be tested with a bitwise AND; for example FirstLoginWindow is 2 | 512 | 1024,
/// which is 1538. Single-part windows such as SettingWindow share their part's value, so both names
/// denote the same number.
/// </summary>
public enum UI_STATE
{
	Ready								= 0,		//未知，即空状态
	FirstLogin							= 1 << 1,	//首次登陆界面
	Register							= 1 << 2,	//注册界面
	NotFirstLogin						= 1 << 3,	
	Room								= 1 << 4,
	MenuBtnList							= 1 << 5,
	IAP									= 1 << 6,
	Setting								= 1 << 7,
	Helping								= 1 << 8,
	Background							= 1 << 9,
	Logo								= 1 << 10,
	GameMenu							= 1 << 11,
	NotificationBar						= 1 << 12,
	Support								= 1 << 13,
	Reward								= 1 << 14,
	Gift								= 1 << 15,
	Huafei								= 1 << 16,
	HuafeiHelp							= 1 << 17,
	NetPingTip							= 1 << 18,
	ThirdSDKLogin						= 1 << 19,	
	Huodong								= 1 << 20,
	LoginReward							= 1 << 21,	
	VIP									= 1 << 22,
	LeadBoard							= 1 << 23,
	PlayerInfo							= 1 << 24,
	Email								= 1 << 25,

	FirstLoginWindow         = FirstLogin | Background | Logo,
	ThirdSDKLoginWindow      = ThirdSDKLogin | Background | Logo,
	NotFirstLoginWindow		 = NotFirstLogin | Background | Logo,
	RegisterWindow		= Register | Background | Logo,
	RoomWindow 			= Room | Background | NotificationBar | GameMenu,
	GamingWindow			= GameMenu | NotificationBar | MenuBtnList,
	SettingWindow          = Setting,
	HelpWindow             = Helping,
	IapWindow              = IAP,
	SupportWindow          = Support, 
	RewardWindow           = Reward,
	GiftWindow             = Gift,
	HuafeiWindow           = Huafei | Background,
	HuafeiHelpWindow       = HuafeiHelp | Background,
	VIPWindow              = VIP  | Background,
	HuodongWindow		   = Huodong | Background,
	LeadBoardWindow        = LeadBoard | Background,
	PlayerInfoWindow       = PlayerInfo | Background,
	EmailWindow            = Email,
};
