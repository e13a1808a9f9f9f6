/*
 * Gives the byte message numbers under short protocol names, one constant per Cmd_SC or Cmd_CS
 * member, so these values always follow the enums. Each value is a constant cast to byte, which
 * the compiler checks: an enum value above 255 stops the build instead of wrapping. The two
 * directions use two separate enums, and nothing here keeps their numbers distinct from each
 * other.
 */
using NetCmd;

/// <summary>
/// 服务端向客户端的消息号, SC_Protocol 用的名字; 取值即 NetCmd.Cmd_SC, NetIf 按它分发
/// </summary>
public static class MsgTypeDefine
{
    /// <summary>
    /// Both directions have a heartbeat constant, each taken from its own enum.
    /// </summary>
    public const byte SC_HeartBeat = (byte)Cmd_SC.kHeartBeat;
    /// <summary>
    /// Named ConnectedServer, but the value is kConnect2ServerResult.
    /// </summary>
    public const byte SC_ConnectedServer = (byte)Cmd_SC.kConnect2ServerResult;
    public const byte SC_RegisterAccount = (byte)Cmd_SC.kRegisterAccountResult;
    public const byte SC_Login = (byte)Cmd_SC.kLoginResult;
    public const byte SC_LogOut = (byte)Cmd_SC.kRequestLogoutResult;
    public const byte SC_EnterRoomSuccess = (byte)Cmd_SC.kEnterRoomSuccess;
    public const byte SC_EnterRoomFail = (byte)Cmd_SC.kEnterRoomFail;
    public const byte SC_LeaveRoomResult = (byte)Cmd_SC.kLeaveRoomResult;
    public const byte SC_NoticeUserEnterRoom = (byte)Cmd_SC.kNoticeUserEnterRoom;
    public const byte SC_NoticeUserLeaveRoom = (byte)Cmd_SC.kNoticeUserLeaveRoom;
    public const byte SC_SynPlayerData = (byte)Cmd_SC.kSynPlayerData;
    public const byte SC_SynPlayerGoldCoin = (byte)Cmd_SC.kSynPlayerGoldCoin;
    /// <summary>
    /// Named for the pump, but the enum member is kSynPumpValue.
    /// </summary>
    public const byte SC_SynPlayerPump = (byte)Cmd_SC.kSynPumpValue;
    public const byte SC_NoticeUserChgCannon = (byte)Cmd_SC.kNoticeUserChgCannon;
    public const byte SC_RequestFireResult = (byte)Cmd_SC.kRequestFireResult;
    public const byte SC_NoticeUserFire = (byte)Cmd_SC.kNoticeUserFire;
    /// <summary>
    /// SC_NoticeUserHitFish maps to kNoticeHitFish, while the client side's CS_HitFish maps to
    /// kOnHitFish.
    /// </summary>
    public const byte SC_NoticeUserHitFish = (byte)Cmd_SC.kNoticeHitFish;
    public const byte SC_NoticeBossDie = (byte)Cmd_SC.kNoticeBossDie;
    public const byte SC_SynEmail = (byte)Cmd_SC.kSynEmail;
    public const byte SC_OpenEmailResult = (byte)Cmd_SC.kOpenEmailResult;
    public const byte SC_NoticeAnnouncement = (byte)Cmd_SC.kAnnouncement;
    public const byte SC_NoticeReward = (byte)Cmd_SC.kNoticeRewardResult;
    public const byte SC_NoticeGift = (byte)Cmd_SC.kNoticeGiftResult;
    public const byte SC_PurchaseVerificationResult = (byte)Cmd_SC.kPurchaseVerificationResult;
    public const byte SC_NoticeLoginReward = (byte)Cmd_SC.kNoticeLoginRewardResult;
    public const byte SC_SynPlayerCostRMB = (byte)Cmd_SC.kSynPlayerCostRMB;
    public const byte SC_NoticePlayerVipUpgradeResult = (byte)Cmd_SC.kNoticePlayerVipUpgradeResult;
    public const byte SC_SynPlayerVipData = (byte)Cmd_SC.kSynPlayerVipData;
    public const byte SC_NoticeCanBuyGift = (byte)Cmd_SC.kNoticeCanBuyGift;
    public const byte SC_SynFishCfg = (byte)Cmd_SC.kSynFishCfg;
    public const byte SC_RefeshHuafeiFishResult = (byte)Cmd_SC.kRefeshHuafeiFishResult;
    public const byte SC_ExchangeHuafeiResult = (byte)Cmd_SC.kExchangeHuafeiResult;
    public const byte SC_SynLeadboard = (byte)Cmd_SC.kSynLeadboard;
    public const byte SC_NoticeOnlineResult = (byte)Cmd_SC.kOnline;
    /// <summary>
    /// The enum member is spelled kSynJirRiFish.
    /// </summary>
    public const byte SC_NoticeSynJieRiFish = (byte)Cmd_SC.kSynJirRiFish;
    public const byte SC_RefeshSpecialFishResult = (byte)Cmd_SC.kRefeshSpecialFishResult;
}

/// <summary>
/// 客户端向服务端的消息号, CS_Protocol 用的名字; 取值即 NetCmd.Cmd_CS
/// </summary>
public static class Protocol_CS
{
    public const byte CS_HeartBeat = (byte)Cmd_CS.kHeartBeat;
    public const byte CS_Register = (byte)Cmd_CS.kRegisterAccount;
    public const byte CS_Login = (byte)Cmd_CS.kRequestLogin;
    public const byte CS_QuickLogin = (byte)Cmd_CS.kQuickLogin;
    public const byte CS_LogOut = (byte)Cmd_CS.kRequestLogout;
    public const byte CS_EnterRoom = (byte)Cmd_CS.kRequestEnterRoom;
    public const byte CS_LeaveRoom = (byte)Cmd_CS.kRequestLeaveRoom;
    /// <summary>
    /// Robot join and cancel map to kRequestRobotJoin and kRequestRobotCancel.
    /// </summary>
    public const byte CS_AddRobot = (byte)Cmd_CS.kRequestRobotJoin;
    public const byte CS_CancelRobot = (byte)Cmd_CS.kRequestRobotCancel;
    /// <summary>
    /// Named for a seat change, but the value is kRequestChgCannon.
    /// </summary>
    public const byte CS_ChgSeat = (byte)Cmd_CS.kRequestChgCannon;
    public const byte CS_Fire = (byte)Cmd_CS.kRequestFire;
    public const byte CS_HitFish = (byte)Cmd_CS.kOnHitFish;
    public const byte CS_AddMoney = (byte)Cmd_CS.kRequestAddMoney;
    public const byte CS_OPEN_EMAIL = (byte)Cmd_CS.kRequestOpenEmail;
    /// <summary>
    /// Named for a password change, but the value is the general kChgUserData request.
    /// </summary>
    public const byte CS_ModifyPasswd = (byte)Cmd_CS.kChgUserData;
    /// <summary>
    /// CS_RefushSpecialFish and CS_RefushHuafeiFish map to kRefeshSpecialFish and kRefeshHuafei.
    /// </summary>
    public const byte CS_RefushSpecialFish = (byte)Cmd_CS.kRefeshSpecialFish;
    public const byte CS_RefushHuafeiFish = (byte)Cmd_CS.kRefeshHuafei;
    /// <summary>
    /// The value is kRequestGetHuafei.
    /// </summary>
    public const byte CS_GetHFCard = (byte)Cmd_CS.kRequestGetHuafei;
    public const byte CS_REQUEST_REWARD = (byte)Cmd_CS.kRequestReward;
    public const byte CS_REQUEST_GIFT = (byte)Cmd_CS.kRequestGift;
    public const byte CS_PURCHASE_VERIFICATION = (byte)Cmd_CS.kRequestPurchaseVerification;
    public const byte CS_LOGIN_REWARD = (byte)Cmd_CS.kRequestLoginReward;
    public const byte CS_REQUEST_UPGRADE_VIP = (byte)Cmd_CS.kRequestUpgradeVIP;
    public const byte CS_REQUEST_BUY_GIFT = (byte)Cmd_CS.kRequestBuyGift;
    public const byte CS_CREATE_ROLE_NAME = (byte)Cmd_CS.kCreateRoleName;
}
