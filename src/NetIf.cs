/*
 * Buffers received server packets and turns each into a typed message for game code. Callers hand
 * ParsePacket objects to the single shared instance through AddPacket; each Update takes the
 * oldest few from the queue and passes them to ClientHandle. ClientHandle picks a SC_Protocol
 * message class from the packet's command number, fills it with UnPack from the packet bytes and
 * invokes the callback field for that class. Initialize must run first: it creates the queue and
 * resets every callback, then wires the heartbeat callback to ClientNetWork and all the rest to
 * NetLogicFunc.
 */
using System;
using System.Collections.Generic;
using NetBox;

public class NetIf {

    /// <summary>
    /// Update breaks only after handling index MaxHandle, so one call handles at most MaxHandle + 1
    /// packets: with 3 that is indexes 0 to 3, four packets, and with ten queued, four are handled
    /// and six wait for the next call.
    /// </summary>
    private const int MaxHandle = 3;

    /// <summary>
    /// Pending packets in arrival order, oldest at index 0; it stays null until Initialize, so
    /// AddPacket or Update before that throws a NullReferenceException.
    /// </summary>
    private List<ParsePacket> m_packetsList;

    /// <summary>
    /// Private so that Instance is the only way to get an object; it builds nothing, so the object
    /// is unusable until Initialize runs.
    /// </summary>
    private NetIf() { }

    private static NetIf s_instance = null;
    /// <summary>
    /// Creates the instance on the first read and returns the same object afterwards; creating it
    /// does not call Initialize.
    /// </summary>
    public static NetIf Instance {
        get {
            if (s_instance == null)
                s_instance = new NetIf();
            return s_instance;
        }
    }

    /// <summary>
    /// Can be called again to reset the object to its starting state, with the standard handlers
    /// attached.
    /// </summary>
    public void Initialize()
    {
        // A fresh list, so a second Initialize discards any packets still queued.
        m_packetsList = new List<ParsePacket>();

        // Replaced along with the queue so a second Initialize starts with no stale handled
        // entries.
        waitCleanPacket = new List<ParsePacket>();

        // Must run before the registration below: registration uses +=, so on a second Initialize
        // each handler would otherwise stay attached twice and run twice per packet.
        ClientUnRegister();

        ClientRegisterNetEventCallback();
    }

    /// <summary>
    /// Appends to the tail only; nothing is handled here, and the packet waits until an Update
    /// reaches it in order.
    /// </summary>
    public void AddPacket(ParsePacket packet)
    {
        m_packetsList.Add(packet);
    } 

    /// <summary>
    /// Holds the packets handled in the current Update. It is empty between calls.
    /// </summary>
    private List<ParsePacket> waitCleanPacket = new List<ParsePacket>();
    /// <summary>
    /// Handles a bounded batch from the head of the queue, then removes exactly the packets it
    /// handled, so packets not reached this call stay queued in their order for the next one.
    /// </summary>
    public void Update()
    {
        // Length taken before any handler runs: if a handler calls AddPacket while fewer than four
        // were queued, the new packet lies beyond count and waits for the next Update.
        int count = m_packetsList.Count;
        try
        {
            // Packets are only read here, not removed, so the indexes stay valid while handlers
            // run; removal waits for the finally block.
            for (int i = 0; i < count; i ++)
            {
                // The packet is marked before it is handled. If a handler throws, the packets handled
                // this call, that one too, are still removed below, and the exception goes on.
                waitCleanPacket.Add(m_packetsList[i]);
                ClientHandle(m_packetsList[i]);

                // The check follows the handle call, so index 3 is still handled; with three
                // queued the loop ends by count after index 2 instead.
                if (i >= MaxHandle) break;
            }
        }
        finally
        {
            // Runs on normal exit and on exceptions alike; List.Remove deletes the first entry
            // equal to each handled packet, and since the handled packets are the first ones in
            // the list, this takes them off the head.
            count = waitCleanPacket.Count;
            for (int i = 0; i < count; i++)
            {
                m_packetsList.Remove(waitCleanPacket[i]);
            }
            // Emptied so the next Update starts clean; otherwise old packets would be passed to
            // Remove again and could take a later equal packet off the queue unhandled.
            waitCleanPacket.Clear();
        }
    }

    /// <summary>
    /// Dispatches one packet synchronously on the calling thread: the command number selects both
    /// the message class that UnPack fills from packet.data and the callback that receives it. It
    /// is public, so it can also be called for a packet that was never queued.
    /// </summary>
    public void ClientHandle(ParsePacket packet)
    {
        // Logs every packet before dispatch, whether a case exists or not; the enum cast prints
        // the member name, or the number when Cmd_SC has no member for that value.
        SDebug.Log("NetIf-ClientHandle - CMD : " + (NetCmd.Cmd_SC)packet.cmd + "         " + DateTime.Now);
        // Each case has its own block so every case can name its local data; the message is
        // unpacked even when no callback is set.
        switch ((NetCmd.Cmd_SC)packet.cmd)
        {
            // The only case whose standard handler lives in ClientNetWork rather than
            // NetLogicFunc.
            case NetCmd.Cmd_SC.kHeartBeat:
                {
                    SC_Protocol.HeartBeat data = new SC_Protocol.HeartBeat();
                    data.UnPack(packet.data);
                    // A null field means nothing is subscribed, and invoking it would throw
                    // NullReferenceException; every case below repeats the same check.
                    if (OnReciveHeartBeat != null)
                        OnReciveHeartBeat(data);
                }
                break;
            case NetCmd.Cmd_SC.kConnect2ServerResult:
                {
                    SC_Protocol.ConncetedServerResult data = new SC_Protocol.ConncetedServerResult();
                    data.UnPack(packet.data);
                    if (OnConnectedResult != null)
                        OnConnectedResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kRegisterAccountResult:
                {
                    SC_Protocol.RegisterAccountResult data = new SC_Protocol.RegisterAccountResult();
                    data.UnPack(packet.data);
                    if (OnRegisterAccountReslut != null)
                        OnRegisterAccountReslut(data);
                }
                break;
            case NetCmd.Cmd_SC.kLoginResult:
                {
                    SC_Protocol.LoginResult data = new SC_Protocol.LoginResult();
                    data.UnPack(packet.data);
                    if (OnLoginResult != null)
                        OnLoginResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kRequestLogoutResult:
                {
                    SC_Protocol.LogOutResult data = new SC_Protocol.LogOutResult();
                    data.UnPack(packet.data);
                    if (OnLogOutResult != null)
                        OnLogOutResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kSynPlayerData:
                {
                    SC_Protocol.SynPlayerData data = new SC_Protocol.SynPlayerData();
                    data.UnPack(packet.data);
                    if (OnSynPlayerData != null)
                        OnSynPlayerData(data);
                }
                break;
            case NetCmd.Cmd_SC.kSynPlayerGoldCoin:
                {
                    SC_Protocol.SynPlayerGoldCoin data = new SC_Protocol.SynPlayerGoldCoin();
                    data.UnPack(packet.data);
                    if (OnSynPlayerGoldCoin != null)
                        OnSynPlayerGoldCoin(data);
                }
                break;
            case NetCmd.Cmd_SC.kSynPlayerCostRMB:
                {
                    SC_Protocol.SynPlayerCostRMB data = new SC_Protocol.SynPlayerCostRMB();
                    data.UnPack(packet.data);
                    if (OnSynPlayerCostRMB != null)
                        OnSynPlayerCostRMB(data);
                }
                break;
            // Command, message class and callback names differ here (kSynPumpValue, SynPlayerPump,
            // OnSynPlayerPumpValue); they are tied together only by this case and the registration
            // below.
            case NetCmd.Cmd_SC.kSynPumpValue:
                {
                    SC_Protocol.SynPlayerPump data = new SC_Protocol.SynPlayerPump();
                    data.UnPack(packet.data);
                    if (OnSynPlayerPumpValue != null)
                        OnSynPlayerPumpValue(data);
                }
                break;
            case NetCmd.Cmd_SC.kEnterRoomSuccess:
                {
                    SC_Protocol.EnterRoomSuccess data = new SC_Protocol.EnterRoomSuccess();
                    data.UnPack(packet.data);
                    if (OnEnterRoomSuccess != null)
                        OnEnterRoomSuccess(data);
                }
                break;
            case NetCmd.Cmd_SC.kEnterRoomFail:
                {
                    SC_Protocol.EnterRoomFail data = new SC_Protocol.EnterRoomFail();
                    data.UnPack(packet.data);
                    if (OnEnterRoomFail != null)
                        OnEnterRoomFail(data);
                }
                break;
            case NetCmd.Cmd_SC.kLeaveRoomResult:
                {
                    SC_Protocol.LeaveRoomResult data = new SC_Protocol.LeaveRoomResult();
                    data.UnPack(packet.data);
                    if (OnLeaveRoomResult != null)
                        OnLeaveRoomResult(data);
                }
                break;
            // The callback is named OnNoticePlayerEnterRoom while the command and message use
            // User; the same holds for the leave case below.
            case NetCmd.Cmd_SC.kNoticeUserEnterRoom:
                {
                    SC_Protocol.NoticeUserEnterRoom data = new SC_Protocol.NoticeUserEnterRoom();
                    data.UnPack(packet.data);
                    if (OnNoticePlayerEnterRoom != null)
                        OnNoticePlayerEnterRoom(data);
                }
                break;
            case NetCmd.Cmd_SC.kNoticeUserLeaveRoom:
                {
                    SC_Protocol.NoticeUserLeaveRoom data = new SC_Protocol.NoticeUserLeaveRoom();
                    data.UnPack(packet.data);
                    if (OnNoticePlayerLeaveRoom != null)
                        OnNoticePlayerLeaveRoom(data);
                }
                break;
            case NetCmd.Cmd_SC.kNoticeUserChgCannon:
                {
                    SC_Protocol.NoticeUserChgCannon data = new SC_Protocol.NoticeUserChgCannon();
                    data.UnPack(packet.data);
                    if (OnNoticeUserChgCannon != null)
                        OnNoticeUserChgCannon(data);
                }
                break;
            case NetCmd.Cmd_SC.kRequestFireResult:
                {
                    SC_Protocol.RequestFireResult data = new SC_Protocol.RequestFireResult();
                    data.UnPack(packet.data);
                    if (OnRequestFireResult != null)
                        OnRequestFireResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kNoticeUserFire:
                {
                    SC_Protocol.NoticeUserFire data = new SC_Protocol.NoticeUserFire();
                    data.UnPack(packet.data);
                    if (OnNoticeUserFire != null)
                        OnNoticeUserFire(data);
                }
                break;
            case NetCmd.Cmd_SC.kNoticeHitFish:
                {
                    SC_Protocol.NoticeUserHitFish data = new SC_Protocol.NoticeUserHitFish();
                    data.UnPack(packet.data);
                    if (OnNoticeUserHitFish != null)
                        OnNoticeUserHitFish(data);
                }
                break;
            case NetCmd.Cmd_SC.kNoticeBossDie:
                {
                    SC_Protocol.NoticeBossDie data = new SC_Protocol.NoticeBossDie();
                    data.UnPack(packet.data);
                    if (OnNoticeBossDie != null)
                        OnNoticeBossDie(data);
                }
                break;
            case NetCmd.Cmd_SC.kAnnouncement:
                {
                    SC_Protocol.NoticeAnnouncement data = new SC_Protocol.NoticeAnnouncement();
                    data.UnPack(packet.data);
                    if (OnAnnouncement != null)
                        OnAnnouncement(data);
                }
                break;
            case NetCmd.Cmd_SC.kNoticeRewardResult:
                {
                    SC_Protocol.NoticeRewardResult data = new SC_Protocol.NoticeRewardResult();
                    data.UnPack(packet.data);
                    if (OnRewardResult != null)
                        OnRewardResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kNoticeGiftResult:
                {
                    SC_Protocol.NoticeGiftResult data = new SC_Protocol.NoticeGiftResult();
                    data.UnPack(packet.data);
                    if (OnGiftResult != null)
                        OnGiftResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kNoticePlayerVipUpgradeResult:
                {
                    SC_Protocol.NoticePlayerVipUpgradeResult data = new SC_Protocol.NoticePlayerVipUpgradeResult();
                    data.UnPack(packet.data);
                    if (OnNoticePlayerVipUpgradeResult != null)
                        OnNoticePlayerVipUpgradeResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kSynPlayerVipData:
                {
                    SC_Protocol.SynPlayerVipData data = new SC_Protocol.SynPlayerVipData();
                    data.UnPack(packet.data);
                    if (OnSynPlayerVipData != null)
                        OnSynPlayerVipData(data);
                }
                break;
            case NetCmd.Cmd_SC.kPurchaseVerificationResult:
                {
                    SC_Protocol.PurchaseVerificationResult data = new SC_Protocol.PurchaseVerificationResult();
                    data.UnPack(packet.data);
                    if (OnPurchaseVerificationResult != null)
                        OnPurchaseVerificationResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kSynFishCfg:
                {
                    SC_Protocol.SynFishCfg data = new SC_Protocol.SynFishCfg();
                    data.UnPack(packet.data);
                    if (OnSynFishCfg != null)
                        OnSynFishCfg(data);
                }
                break;
            case NetCmd.Cmd_SC.kRefeshHuafeiFishResult:
                {
                    SC_Protocol.RefeshHuafeiFishResult data = new SC_Protocol.RefeshHuafeiFishResult();
                    data.UnPack(packet.data);
                    if (OnRefeshHuafeiFishResult != null)
                        OnRefeshHuafeiFishResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kRefeshSpecialFishResult:
                {
                    SC_Protocol.RefeshSpecialFishResult data = new SC_Protocol.RefeshSpecialFishResult();
                    data.UnPack(packet.data);
                    if (OnRefeshSpecialFishResult != null)
                        OnRefeshSpecialFishResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kExchangeHuafeiResult:
                {
                    SC_Protocol.ExchangeHuafeiResult data = new SC_Protocol.ExchangeHuafeiResult();
                    data.UnPack(packet.data);
                    if (OnExchangeHuafeiResult != null)
                        OnExchangeHuafeiResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kOnline:
                {
                    SC_Protocol.OnlineResult data = new SC_Protocol.OnlineResult();
                    data.UnPack(packet.data);
                    if (OnOnlineResult != null)
                        OnOnlineResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kNoticeLoginRewardResult:
                {
                    SC_Protocol.NoticeLoginRewardResult data = new SC_Protocol.NoticeLoginRewardResult();
                    data.UnPack(packet.data);
                    if (OnNoticeLoginRewardResult != null)
                        OnNoticeLoginRewardResult(data);
                }
                break;
            case NetCmd.Cmd_SC.kNoticeCanBuyGift:
                {
                    SC_Protocol.NoticeCanBuyGift data = new SC_Protocol.NoticeCanBuyGift();
                    data.UnPack(packet.data);
                    if (OnNoticeCanBuyGift != null)
                        OnNoticeCanBuyGift(data);
                }
                break;
            // The enum member is spelled kSynJirRiFish while the message class and callback use
            // SynJieRiFish, so a search by one spelling misses the other.
            case NetCmd.Cmd_SC.kSynJirRiFish:
                {
                    SC_Protocol.SynJieRiFish data = new SC_Protocol.SynJieRiFish();
                    data.UnPack(packet.data);
                    if (OnSynJieRiFish != null)
                        OnSynJieRiFish(data);
                }
                break;
            case NetCmd.Cmd_SC.kSynLeadboard:
                {
                    SC_Protocol.SynLeadboard data = new SC_Protocol.SynLeadboard();
                    data.UnPack(packet.data);
                    if (OnSynLeadboard != null)
                        OnSynLeadboard(data);
                }
                break;
            case NetCmd.Cmd_SC.kSynEmail:
                {
                    SC_Protocol.SynEmail data = new SC_Protocol.SynEmail();
                    data.UnPack(packet.data);
                    if (OnSynEmail != null)
                        OnSynEmail(data);
                }
                break;
            case NetCmd.Cmd_SC.kOpenEmailResult:
                {
                    SC_Protocol.OpenEmailResult data = new SC_Protocol.OpenEmailResult();
                    data.UnPack(packet.data);
                    if (OnOpenEmailResult != null)
                        OnOpenEmailResult(data);
                }
                break;
            // Command numbers without a case are dropped after the log line: no UnPack, no
            // callback and no exception, and Update still removes the packet.
            default:
                break;
        }
       
    }

    /// <summary>
    /// Subscribes with +=, so handlers other code attaches to the public fields afterwards run as
    /// well, in subscription order; because these are plain delegate fields, any code can also
    /// replace a handler list with = or clear it.
    /// </summary>
    private void ClientRegisterNetEventCallback()
    {
        // Heartbeats go to ClientNetWork; every other message kind below goes to a method on
        // NetLogicFunc.
        OnReciveHeartBeat += ClientNetWork.ReciveHeartBeat;
        OnConnectedResult += NetLogicFunc.SC_ConnectedServerResult;
        OnRegisterAccountReslut += NetLogicFunc.SC_RegisterAccountResult;
        OnLoginResult += NetLogicFunc.SC_LoginResult;
        OnLogOutResult += NetLogicFunc.SC_LogOutResult;
        OnSynPlayerData += NetLogicFunc.SC_SynPlayerData;
        OnSynPlayerGoldCoin += NetLogicFunc.SC_SynPlayerGoldCoin;
        OnSynPlayerCostRMB += NetLogicFunc.SC_SynPlayerCostRMB;
        OnSynPlayerPumpValue += NetLogicFunc.SC_SynPlayerPumpVaule;
        OnEnterRoomSuccess += NetLogicFunc.SC_EnterRoomSuccess;
        OnEnterRoomFail += NetLogicFunc.SC_EnterRoomFail;
        OnLeaveRoomResult += NetLogicFunc.SC_LeaveRoomResult;
        OnNoticePlayerEnterRoom += NetLogicFunc.SC_NoticePlayerEnterRoom;
        OnNoticePlayerLeaveRoom += NetLogicFunc.SC_NoticePlayerLeaveRoom;
        OnNoticeUserChgCannon += NetLogicFunc.SC_NoticeUserChgCannon;
        OnNoticeUserFire += NetLogicFunc.SC_NoticeUserFire;
        OnRequestFireResult += NetLogicFunc.SC_RequestFireResult;
        OnNoticeUserHitFish += NetLogicFunc.SC_OnNoticeUserHitFish;
        OnNoticeBossDie += NetLogicFunc.SC_OnNoticeBossDie;
        // From here the NetLogicFunc handler names drop the SC_ prefix; the pairing is fixed by
        // the field on the left, not by matching names.
        OnAnnouncement += NetLogicFunc.OnAnnouncement;
        OnRewardResult += NetLogicFunc.OnRewardResult;
        OnGiftResult += NetLogicFunc.OnGiftResult;
        OnNoticePlayerVipUpgradeResult += NetLogicFunc.OnNoticePlayerVipUpgradeResult;
        OnSynPlayerVipData += NetLogicFunc.OnSynPlayerVipData;
        OnPurchaseVerificationResult += NetLogicFunc.OnOnPurchaseVerificationResult;
        OnSynFishCfg += NetLogicFunc.OnSynFishCfg;
        OnRefeshHuafeiFishResult += NetLogicFunc.OnRefeshHuafeiFishResult;
        OnRefeshSpecialFishResult += NetLogicFunc.OnRefeshSpecialFishResult;
        OnExchangeHuafeiResult += NetLogicFunc.OnExchangeHuafeiResult;
        OnOnlineResult += NetLogicFunc.OnOnlineResult;
        OnNoticeLoginRewardResult += NetLogicFunc.OnNoticeLoginRewardResult;
        OnNoticeCanBuyGift += NetLogicFunc.OnNoticeCanBuyGift;
        OnSynJieRiFish += NetLogicFunc.OnSynJieRiFish;
        OnSynLeadboard += NetLogicFunc.OnSynLeadboard;
        OnSynEmail += NetLogicFunc.OnSynEmail;
        OnOpenEmailResult += NetLogicFunc.OnOpenEmailResult;
    }

    /// <summary>
    /// Assigning null drops every handler on each field, including any other code attached, not
    /// just the ones registered below; until re-registration, ClientHandle still unpacks packets
    /// but delivers them nowhere.
    /// </summary>
    private void ClientUnRegister()
    {
        OnReciveHeartBeat = null;
        OnConnectedResult = null;
        OnRegisterAccountReslut = null;
        OnLoginResult = null;
        OnLogOutResult = null;
        OnSynPlayerData = null;
        OnSynPlayerGoldCoin = null;
        OnSynPlayerCostRMB = null;
        OnSynPlayerPumpValue = null;
        OnEnterRoomSuccess = null;
        OnEnterRoomFail = null;
        OnLeaveRoomResult = null;
        OnNoticePlayerEnterRoom = null;
        OnNoticePlayerLeaveRoom = null;
        OnNoticeUserChgCannon = null;
        OnNoticeUserFire = null;
        OnRequestFireResult = null;
        OnNoticeUserHitFish = null;
        OnNoticeBossDie = null;
        OnAnnouncement = null;
        OnRewardResult = null;
        OnGiftResult = null;
        OnNoticePlayerVipUpgradeResult = null;
        OnSynPlayerVipData = null;
        OnPurchaseVerificationResult = null;
        OnSynFishCfg = null;
        OnRefeshHuafeiFishResult = null;
        OnRefeshSpecialFishResult = null;
        OnExchangeHuafeiResult = null;
        OnOnlineResult = null;
        OnNoticeLoginRewardResult = null;
        OnNoticeCanBuyGift = null;
        OnSynJieRiFish = null;
        OnSynLeadboard = null;
        OnSynEmail = null;
        OnOpenEmailResult = null;
    }

    /// <summary>
    /// One generic delegate type serves all 36 message kinds; each field's type argument must match
    /// the class its switch case builds, or that invocation would not compile.
    /// </summary>
    public delegate void ClientNetCallback<T>(T data);

    /// <summary>
    /// Invoked from the kHeartBeat case with the unpacked HeartBeat; Initialize sets it to
    /// ClientNetWork.ReciveHeartBeat alone.
    /// </summary>
    public ClientNetCallback<SC_Protocol.HeartBeat> OnReciveHeartBeat;

    public ClientNetCallback<SC_Protocol.ConncetedServerResult> OnConnectedResult;

    public ClientNetCallback<SC_Protocol.RegisterAccountResult> OnRegisterAccountReslut;

    public ClientNetCallback<SC_Protocol.LoginResult> OnLoginResult;

    public ClientNetCallback<SC_Protocol.LogOutResult> OnLogOutResult;

    public ClientNetCallback<SC_Protocol.SynPlayerData> OnSynPlayerData;

    public ClientNetCallback<SC_Protocol.SynPlayerGoldCoin> OnSynPlayerGoldCoin;

    public ClientNetCallback<SC_Protocol.SynPlayerCostRMB> OnSynPlayerCostRMB;

    public ClientNetCallback<SC_Protocol.SynPlayerPump> OnSynPlayerPumpValue;

    public ClientNetCallback<SC_Protocol.EnterRoomSuccess> OnEnterRoomSuccess;

    public ClientNetCallback<SC_Protocol.EnterRoomFail> OnEnterRoomFail;

    public ClientNetCallback<SC_Protocol.LeaveRoomResult> OnLeaveRoomResult;

    /// <summary>
    /// Invoked by the kNoticeUserEnterRoom case with a NoticeUserEnterRoom message.
    /// </summary>
    public ClientNetCallback<SC_Protocol.NoticeUserEnterRoom> OnNoticePlayerEnterRoom;
    
    public ClientNetCallback<SC_Protocol.NoticeUserLeaveRoom> OnNoticePlayerLeaveRoom;

    public ClientNetCallback<SC_Protocol.NoticeUserChgCannon> OnNoticeUserChgCannon;
    
    public ClientNetCallback<SC_Protocol.NoticeUserFire> OnNoticeUserFire;

    public ClientNetCallback<SC_Protocol.RequestFireResult> OnRequestFireResult;

    public ClientNetCallback<SC_Protocol.NoticeUserHitFish> OnNoticeUserHitFish;

    public ClientNetCallback<SC_Protocol.NoticeBossDie> OnNoticeBossDie;

    public ClientNetCallback<SC_Protocol.NoticeAnnouncement> OnAnnouncement;

    public ClientNetCallback<SC_Protocol.NoticeRewardResult> OnRewardResult;

    public ClientNetCallback<SC_Protocol.NoticeGiftResult> OnGiftResult;

    public ClientNetCallback<SC_Protocol.NoticePlayerVipUpgradeResult> OnNoticePlayerVipUpgradeResult;

    public ClientNetCallback<SC_Protocol.SynPlayerVipData> OnSynPlayerVipData;

    public ClientNetCallback<SC_Protocol.PurchaseVerificationResult> OnPurchaseVerificationResult;

    public ClientNetCallback<SC_Protocol.SynFishCfg> OnSynFishCfg;

    public ClientNetCallback<SC_Protocol.RefeshHuafeiFishResult> OnRefeshHuafeiFishResult;

    public ClientNetCallback<SC_Protocol.RefeshSpecialFishResult> OnRefeshSpecialFishResult;

    public ClientNetCallback<SC_Protocol.ExchangeHuafeiResult> OnExchangeHuafeiResult;

    public ClientNetCallback<SC_Protocol.OnlineResult> OnOnlineResult;

    public ClientNetCallback<SC_Protocol.NoticeLoginRewardResult> OnNoticeLoginRewardResult;

    public ClientNetCallback<SC_Protocol.NoticeCanBuyGift> OnNoticeCanBuyGift;

    public ClientNetCallback<SC_Protocol.SynJieRiFish> OnSynJieRiFish;

    public ClientNetCallback<SC_Protocol.SynLeadboard> OnSynLeadboard;

    public ClientNetCallback<SC_Protocol.SynEmail> OnSynEmail;

    /// <summary>
    /// Last callback field; a new message kind follows the same pattern by adding a field here, a
    /// case in ClientHandle, a null reset in ClientUnRegister and, for a standard handler, a line
    /// in ClientRegisterNetEventCallback.
    /// </summary>
    public ClientNetCallback<SC_Protocol.OpenEmailResult> OnOpenEmailResult;

}
