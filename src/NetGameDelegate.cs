/*
 * Holds one static delegate per kind of server message (results, data syncs and room notices), so
 * that listeners can subscribe to a typed payload and the packet-handling code can invoke it. The
 * fields are static, so every caller shares them whatever the instance. The lazily created
 * singleton exists only to run Initialize, which clears every field through UnRegister before
 * calling Register, so calling it again drops handlers that were attached earlier.
 */
using UnityEngine;
using static SC_Protocol;
public class NetGameDelegate
{
    static NetGameDelegate _instance;

    #region 服务器响应事件Result
    /// <summary>
    /// Each field stays null until a handler is added with +=, so invoking one with no subscribers
    /// throws NullReferenceException unless it is null-checked or called with ?.Invoke.
    /// </summary>
    public static EventDelegate<SC_Protocol.ConncetedServerResult> OnConnectedServerResultEvent;
    public static EventDelegate<SC_Protocol.RegisterAccountResult> OnRegisterAccountReslutEvent;
    public static EventDelegate<SC_Protocol.LoginResult> OnLoginResultEvent;
	public static EventDelegate<SC_Protocol.LogOutResult> OnLogOutResultEvent;
	public static EventDelegate<SC_Protocol.SynPlayerData> OnSynPlayerDataEvent;
	public static EventDelegate<SC_Protocol.SynPlayerGoldCoin> OnSynPlayerGoldCoinEvent;
	public static EventDelegate<SC_Protocol.SynPlayerCostRMB> OnSynPlayerCostRMBEvent;
	public static EventDelegate<SC_Protocol.PurchaseVerificationResult> OnPurchaseVerificationResultEvent;
	/// <summary>
	/// Unlike the other events, this one carries a list of mail entries rather than a single
	/// protocol message.
	/// </summary>
	public static EventDelegate<System.Collections.Generic.List<PersonalEmailInfo>> OnReadEmail;
	/// <summary>
	/// This event and OnNikeNameResult share the NoticeAnnouncement payload, so a handler can tell
	/// them apart only by which event fired.
	/// </summary>
	public static EventDelegate<SC_Protocol.NoticeAnnouncement> OnUserChgCannon;
	public static EventDelegate<SC_Protocol.NoticeAnnouncement> OnNikeNameResult;
	public static EventDelegate<SC_Protocol.OpenEmailResult> OnOpenEmail;
	public static EventDelegate<SC_Protocol.EnterRoomSuccess> OnEnterRoomSuccessEvent;
	public static EventDelegate<SC_Protocol.EnterRoomFail> OnEnterRoomFailEvent;
	public static EventDelegate<SC_Protocol.LeaveRoomResult> OnLeaveRoomResultEvent;
	public static EventDelegate<SC_Protocol.NoticeUserEnterRoom> OnNoticePlayerEnterRoomEvent;
	/// <summary>
	/// Receives only the departing member's info, not a protocol message.
	/// </summary>
	public static EventDelegate<NetRoomMemberInfo> OnNoticePlayerLeaveRoomEvent;
	public static EventDelegate<SC_Protocol.NoticeUserChgCannon> OnNoticeUserChgCannon;
	public static EventDelegate<SC_Protocol.RequestFireResult> OnRequestUserFireResult;
	public static EventDelegate<SC_Protocol.NoticeUserFire> OnNoticeUserFire;
	public static EventDelegate<SC_Protocol.NoticeUserHitFish> OnNoticeUserHitFish;
	public static EventDelegate<SC_Protocol.NoticeRewardResult> OnNoticeRewardResult;
	public static EventDelegate<SC_Protocol.NoticeGiftResult> OnNoticeGiftResult;
	public static EventDelegate<SC_Protocol.NoticePlayerVipUpgradeResult> OnNoticePlayerVipUpgradeResult;
	public static EventDelegate<SC_Protocol.SynPlayerVipData> OnSynPlayerVipData;
	public static EventDelegate<SC_Protocol.RefeshHuafeiFishResult> OnRefeshHuafeiFishResult;
	public static EventDelegate<SC_Protocol.ExchangeHuafeiResult> OnExchangeHuafeiResult;
	public static EventDelegate<SC_Protocol.NoticeLoginRewardResult> OnNoticeLoginRewardResult;
	public static EventDelegate<SC_Protocol.NoticeCanBuyGift> OnNoticeCanBuyGift;
    
    #endregion //服务器响应事件

    /// <summary>
    /// Private, so the only instance is the one handed out by Instance.
    /// </summary>
    private NetGameDelegate()
    {
    }

    public static NetGameDelegate Instance
    {
        get
        {
            // Created on first access, and later reads return the same object.
            if (_instance == null)
            {
                _instance = new NetGameDelegate();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Clearing comes first so that whatever Register attaches does not pile up on handlers from an
    /// earlier call.
    /// </summary>
    public void Initialize()
    {
        _instance.UnRegister();
        _instance.Register();
    }

    private void Register()
    {
    }

    /// <summary>
    /// Assigning null removes all subscribers at once, including those added by other classes. It
    /// resets all 29 events declared above, so a new event must also be added here to be reset.
    /// </summary>
    private void UnRegister()
    {
        OnConnectedServerResultEvent = null;
        OnRegisterAccountReslutEvent = null;
        OnLoginResultEvent = null;
		OnLogOutResultEvent = null;
		OnSynPlayerDataEvent = null;
		OnSynPlayerGoldCoinEvent = null;
		OnSynPlayerCostRMBEvent =null;
		OnPurchaseVerificationResultEvent = null;
		OnEnterRoomSuccessEvent = null;
		OnEnterRoomFailEvent = null;
		OnLeaveRoomResultEvent = null;
		OnNoticePlayerEnterRoomEvent = null;
		OnNoticePlayerLeaveRoomEvent = null;
		OnNoticeUserChgCannon = null;
		OnNoticeUserFire = null;
		OnNoticeUserHitFish = null;
		OnRequestUserFireResult = null;
		OnNoticeRewardResult = null;
		OnNoticeGiftResult = null;
		OnNoticePlayerVipUpgradeResult = null;
		OnSynPlayerVipData = null;
		OnRefeshHuafeiFishResult = null;
		OnExchangeHuafeiResult = null;
		OnNoticeLoginRewardResult = null;
		OnNoticeCanBuyGift = null;
		OnReadEmail = null;
		OnNikeNameResult = null;
		OnUserChgCannon = null;
		OnOpenEmail = null;
    }

    public delegate void EventDelegateWihtNoParam();
    /// <summary>
    /// Every event above uses this one-argument form, with T as the payload type.
    /// </summary>
    public delegate void EventDelegate<T>(T data);
}
