namespace NetCmd
{
	//客户端向服务端的命令
	public enum Cmd_CS
	{
		/// <summary>
		/// Explicit values must match the server's numbering; 2, 17 to 19 and 23 to 30 are unused.
		/// </summary>
		kHeartBeat = 1,	//心跳包
		kRegisterAccount = 3,	//请求注册
		kRequestLogin = 4,	//请求登陆
		kQuickLogin = 5,	//快速登陆
		kRequestLogout = 6,	//请求退出
		kRequestEnterRoom = 7,	//请求进入房间
		kRequestLeaveRoom = 8,	//请求离开房间
		kRequestRobotJoin = 9,
		kRequestRobotCancel = 10,
		kRequestChgCannon = 11,//请求切换炮台,
		kRequestFire = 12,//请求开炮
		kOnHitFish = 13,//命中


		kRequestAddMoney = 14, //请求加金币
		kRequestOpenEmail = 15,
		kChgUserData = 16,
		kRefeshSpecialFish = 20,//刷新特殊的鱼,
		kRefeshHuafei = 21,//刷新话费兑换
		kRequestGetHuafei = 22, //请求获取话费

		kRequestReward = 31,//请求领取兑换奖励
		kRequestGift = 32,//请求领取七天礼包
		kRequestPurchaseVerification = 33,//内购验证
		kRequestLoginReward = 34,	//请求领取登陆奖励
		kRequestUpgradeVIP = 35,	//请求升级VIP
		kRequestBuyGift = 36,	//请求购买礼包
		kCreateRoleName = 37,

	};

	//服务端向客户端的命令
	public enum Cmd_SC
	{
		/// <summary>
		/// Numbers do not pair requests with replies: 5 is kQuickLogin outbound but
		/// kRequestLogoutResult inbound.
		/// </summary>
		kHeartBeat = 1,	//心跳包
		kConnect2ServerResult = 2,	//连接服务器结果
		kRegisterAccountResult = 3, //注册返回
		kLoginResult = 4,//登陆返回
		kRequestLogoutResult = 5,//请求退出返回
		kEnterRoomSuccess = 6,//进入房间成功
		kEnterRoomFail = 7,	//进入房间失败
		kLeaveRoomResult = 8,	//离开房间返回
		kNoticeUserEnterRoom = 9,	//通知玩家进入房间
		kNoticeUserLeaveRoom = 10,	//通知玩家离开房间
		kSynPlayerData = 11,	//玩家账户属性同步
		kSynPlayerGoldCoin = 12,	//玩家当前游戏内金币值同步
		kSynPumpValue = 13,	//同步玩家抽水
		kNoticeUserChgCannon = 14,//通知玩家切换炮台
		kRequestFireResult = 15, //请求开炮返回
		kNoticeUserFire = 16,//通知玩家开炮
		kNoticeHitFish = 17, //通知命中鱼
		kNoticeBossDie = 18, //boss死亡
		kSynEmail = 19,	//同步邮件
		kOpenEmailResult = 20,	//打开邮件返回

		/// <summary>
		/// Jumps from 20 to 31; 21 to 30, 40 and 45 to 50 are unused here.
		/// </summary>
		kAnnouncement = 31,	//服务器广播
		kNoticeRewardResult = 32,	//兑换结果返回
		kNoticeGiftResult = 33,	//七天礼包返回
		kPurchaseVerificationResult = 34,	//内购验证结果返回
		kNoticeLoginRewardResult = 35,	//领取登陆奖励结果返回
		kSynPlayerCostRMB =36,	//玩家充值总额

		kNoticePlayerVipUpgradeResult = 37,	//通知玩家VIP是否升级成功
		kSynPlayerVipData = 38,	//同步玩家VIP数据
		kNoticeCanBuyGift = 39,	//通知可以购买礼包了
		kSynFishCfg = 41,
		kRefeshHuafeiFishResult = 42,//刷新话费鱼数据返回
		kExchangeHuafeiResult = 43,	//兑换话费返回
		kSynLeadboard = 44,//除了疯狂渔纪的排行榜
		kOnline = 51,//玩家在线数发送
		kSynJirRiFish = 52,//同步哪吒出现时提示
		kRefeshSpecialFishResult = 53,
	};
}
