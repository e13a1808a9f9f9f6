// The game server stand-in's services outside the rooms: purchases and gift packs, relief coins,
// gift codes, the daily login reward, VIP, phone-credit exchange, mail, the leaderboard, the icon
// and the coin lock.
using System;
using System.Collections.Generic;
using System.Linq;
using NetCmd;

public partial class GameServer
{
    /// <summary>Gift codes the server knows, with their gold; each player may use each once.</summary>
    public readonly Dictionary<string, uint> giftCodes = new Dictionary<string, uint> { { "FISH2026", 20000 }, { "WELCOME88", 8800 } };
    readonly Dictionary<ServerPlayer, HashSet<string>> usedCodes = new Dictionary<ServerPlayer, HashSet<string>>();
    readonly Dictionary<ServerPlayer, List<KeyValuePair<uint, uint>>> paidOrders = new Dictionary<ServerPlayer, List<KeyValuePair<uint, uint>>>();
    readonly Dictionary<ServerPlayer, HashSet<int>> boughtGifts = new Dictionary<ServerPlayer, HashSet<int>>();
    /// <summary>The gift pack each player last asked to buy, bought once a payment of its price is verified.</summary>
    readonly Dictionary<ServerPlayer, int> askedGifts = new Dictionary<ServerPlayer, int>();
    public readonly Dictionary<ServerPlayer, DateTime> nextRelief = new Dictionary<ServerPlayer, DateTime>();
    readonly Dictionary<ServerPlayer, List<PersonalEmailInfo>> mail = new Dictionary<ServerPlayer, List<PersonalEmailInfo>>();
    /// <summary>Relief coins are given only to a player with less gold than this.</summary>
    public ulong ReliefBelow = 1000;
    ulong nextMailId = 1;

    partial void RegisterShopHandlers()
    {
        handlers[Cmd_CS.kRequestPurchaseVerification] = (s, d) => VerifyPurchase(s.player);
        handlers[Cmd_CS.kRequestBuyGift] = (s, d) => CanBuyGift(s.player, Read<CS_Protocol.RequestBuyGift>(d).m_index);
        handlers[Cmd_CS.kRequestReward] = (s, d) => Relief(s.player);
        handlers[Cmd_CS.kRequestGift] = (s, d) => GiftCode(s.player, Read<CS_Protocol.RequestGift>(d).code);
        handlers[Cmd_CS.kRequestLoginReward] = (s, d) => LoginReward(s.player);
        handlers[Cmd_CS.kRequestUpgradeVIP] = (s, d) => UpgradeVip(s.player, Read<CS_Protocol.RequestUpgradeVIP>(d).m_VipLv);
        handlers[Cmd_CS.kRequestGetHuafei] = (s, d) => ExchangeHuafei(s.player, Read<CS_Protocol.RequestExchangeHuafei>(d).m_index);
        handlers[Cmd_CS.kRequestOpenEmail] = (s, d) => OpenMail(s.player, Read<CS_Protocol.RequestOpenEmail>(d));
        handlers[Cmd_CS.kChgUserData] = (s, d) => ChangeUserData(s.player, Read<CS_Protocol.RequestChgUserData>(d));
    }

    static T Of<T>(Dictionary<ServerPlayer, T> map, ServerPlayer p) where T : new()
    {
        T v;
        if (!map.TryGetValue(p, out v)) map[p] = v = new T();
        return v;
    }

    /// <summary>What the payment service tells the game server when a player has paid (called by whoever
    /// plays the billing backend: a test).</summary>
    public void PaymentArrived(string account, uint gold, uint rmb)
    {
        lock (state) Of(paidOrders, Find(account)).Add(new KeyValuePair<uint, uint>(gold, rmb));
    }

    void VerifyPurchase(ServerPlayer p)
    {
        List<KeyValuePair<uint, uint>> orders = Of(paidOrders, p);
        SC_Protocol.PurchaseVerificationResult res = new SC_Protocol.PurchaseVerificationResult();
        res.net_guid = p.guid;
        if (orders.Count == 0)
        {
            res.m_result = SC_Protocol.PurchaseVerificationResult.Result.Failure;
            p.session.Send(res);
            return;
        }
        KeyValuePair<uint, uint> order = orders[0];
        orders.RemoveAt(0);
        res.m_result = SC_Protocol.PurchaseVerificationResult.Result.Success;
        res.m_goldCoin = order.Key;
        p.data.m_iPurchaseNum = p.data.m_iPurchaseNum + order.Value;
        int gift;
        if (askedGifts.TryGetValue(p, out gift) && (uint)Config.iapGiftInfoList[gift].costRMB == order.Value)
        {
            Of(boughtGifts, p).Add(gift);
            askedGifts.Remove(p);
        }
        p.session.Send(res);
        SetGold(p, p.data.m_iGoldCoin + order.Key);
        SC_Protocol.SynPlayerCostRMB cost = new SC_Protocol.SynPlayerCostRMB();
        cost.m_iCostRMB = p.data.m_iPurchaseNum;
        p.session.Send(cost);
    }

    /// <summary>Each gift pack may be bought once: it may be asked for until a payment for it is verified.</summary>
    void CanBuyGift(ServerPlayer p, byte index)
    {
        SC_Protocol.NoticeCanBuyGift res = new SC_Protocol.NoticeCanBuyGift();
        res.m_index = index;
        bool ok = index < Config.iapGiftInfoList.Count && !Of(boughtGifts, p).Contains(index);
        if (ok) askedGifts[p] = index;
        res.m_state = ok ? SC_Protocol.NoticeCanBuyGift.State.success : SC_Protocol.NoticeCanBuyGift.State.fail;
        p.session.Send(res);
    }

    /// <summary>Seconds until the player may claim relief coins again.</summary>
    ulong ReliefWait(ServerPlayer p)
    {
        DateTime next;
        if (!nextRelief.TryGetValue(p, out next))
        {
            RewardData first;
            nextRelief[p] = next = DateTime.Now.AddSeconds(Config.rewardInfoDic.TryGetValue(p.data.m_iAwardNum, out first) ? first.fTime : 0);
        }
        return (ulong)Math.Max(0, Math.Ceiling((next - DateTime.Now).TotalSeconds));
    }

    void Relief(ServerPlayer p)
    {
        SC_Protocol.NoticeRewardResult res = new SC_Protocol.NoticeRewardResult();
        int count = Config.rewardInfoDic.Count;
        if (p.data.m_iAwardNum >= count) res.m_result = SC_Protocol.NoticeRewardResult.Result.AllReward;
        else if (ReliefWait(p) > 0 || p.data.m_iGoldCoin >= ReliefBelow) res.m_result = SC_Protocol.NoticeRewardResult.Result.Failure;
        else
        {
            res.m_result = SC_Protocol.NoticeRewardResult.Result.Success;
            SetGold(p, p.data.m_iGoldCoin + (ulong)Config.rewardInfoDic[p.data.m_iAwardNum].num);
            p.data.m_iAwardNum++;
            nextRelief[p] = DateTime.Now.AddSeconds(p.data.m_iAwardNum < count ? Config.rewardInfoDic[p.data.m_iAwardNum].fTime : 0);
        }
        res.m_rewardNum = p.data.m_iAwardNum;
        res.m_remainingTime = (ushort)ReliefWait(p);
        p.data.m_iRemainSeconds = res.m_remainingTime;
        p.session.Send(res);
    }

    void GiftCode(ServerPlayer p, string code)
    {
        SC_Protocol.NoticeGiftResult res = new SC_Protocol.NoticeGiftResult();
        uint gold = 0;
        if (code == null || !giftCodes.TryGetValue(code.Trim().ToUpperInvariant(), out gold)) res.m_result = SC_Protocol.NoticeGiftResult.Result.NoExist;
        else if (!Of(usedCodes, p).Add(code.Trim().ToUpperInvariant())) res.m_result = SC_Protocol.NoticeGiftResult.Result.Used;
        else
        {
            res.m_result = SC_Protocol.NoticeGiftResult.Result.Success;
            res.m_goldCoin = gold;
        }
        p.session.Send(res);
        if (res.m_result == SC_Protocol.NoticeGiftResult.Result.Success) SetGold(p, p.data.m_iGoldCoin + gold);
    }

    /// <summary>Today's login reward by the days claimed in the streak, with the VIP level's login bonus; once a day.</summary>
    void LoginReward(ServerPlayer p)
    {
        SC_Protocol.NoticeLoginRewardResult res = new SC_Protocol.NoticeLoginRewardResult();
        LoginRewardData day;
        if (p.data.m_type == NetPlayerData.Type.HaveGet || !Config.loginRewardDic.TryGetValue(p.data.m_iLoginRewardNum, out day))
        {
            res.m_result = SC_Protocol.NoticeLoginRewardResult.Result.Fail;
            p.session.Send(res);
            return;
        }
        VipBaseData vip;
        res.m_result = SC_Protocol.NoticeLoginRewardResult.Result.GoldCoin;
        res.m_num = (uint)day.m_num;
        res.m_VipAward = (ushort)(p.data.m_iCurVip > 0 && Config.VipCfgDic.TryGetValue(p.data.m_iCurVip - 1, out vip) ? vip.m_loginGoldReward : 0);
        p.data.m_type = NetPlayerData.Type.HaveGet;
        p.data.m_iLoginRewardNum++;
        p.lastRewardDay = DateTime.Today;
        p.session.Send(res);
        SetGold(p, p.data.m_iGoldCoin + res.m_num + res.m_VipAward);
    }

    /// <summary>A VIP level is reached by total purchase against the level's need, and pays its extra gold.</summary>
    void UpgradeVip(ServerPlayer p, byte level)
    {
        SC_Protocol.NoticePlayerVipUpgradeResult res = new SC_Protocol.NoticePlayerVipUpgradeResult();
        VipBaseData cfg;
        if (level <= p.data.m_iCurVip) res.m_Type = SC_Protocol.NoticePlayerVipUpgradeResult.Type.ActiveForward;
        else if (!Config.VipCfgDic.TryGetValue(level - 1, out cfg) || p.data.m_iPurchaseNum < cfg.m_NeedRMB) res.m_Type = SC_Protocol.NoticePlayerVipUpgradeResult.Type.Failure;
        else
        {
            res.m_Type = SC_Protocol.NoticePlayerVipUpgradeResult.Type.Success;
            p.data.m_iCurVip = level;
            p.data.m_iUnlockVIP = level;
            p.data.m_VipExpireTime = (ulong)cfg.m_effectiveData * 86400;
            res.m_VipLv = level;
            res.m_EffectiveTime = p.data.m_VipExpireTime;
        }
        p.session.Send(res);
        if (res.m_Type != SC_Protocol.NoticePlayerVipUpgradeResult.Type.Success) return;
        SendVip(p);
        SetGold(p, p.data.m_iGoldCoin + (ulong)Config.VipCfgDic[level - 1].m_extraGoldReward);
    }

    void ExchangeHuafei(ServerPlayer p, byte index)
    {
        SC_Protocol.ExchangeHuafeiResult res = new SC_Protocol.ExchangeHuafeiResult();
        HuafeiExchange item;
        if (Config.huafeiExchangeDic.TryGetValue(index, out item) && p.data.m_iHuafeiCard >= (uint)item.needNum)
        {
            p.data.m_iHuafeiCard = p.data.m_iHuafeiCard - (uint)item.needNum;
            res.m_Type = SC_Protocol.ExchangeHuafeiResult.Type.success;
            res.m_num = (ushort)item.needNum;
        }
        else res.m_Type = SC_Protocol.ExchangeHuafeiResult.Type.fail;
        Log(p.account + " exchanges phone credit " + index + ": " + res.m_Type);
        p.session.Send(res);
    }

    /// <summary>Sends a mail ("text|title") with a gold attachment to a player.</summary>
    public void SendMail(ServerPlayer p, string content, uint gold)
    {
        PersonalEmailInfo m = new PersonalEmailInfo { EmailID = nextMailId++, AccountID = p.id, content = content, value = gold, startTime = DateTime.Now, endTime = DateTime.Now.AddDays(30), mailState = EmailState.UnRead };
        Of(mail, p).Add(m);
        SyncMail(p);
    }

    void SyncMail(ServerPlayer p)
    {
        SC_Protocol.SynEmail syn = new SC_Protocol.SynEmail();
        foreach (PersonalEmailInfo m in Of(mail, p)) syn.emailDic[m.EmailID] = m;
        p.session?.Send(syn);
    }

    void OpenMail(ServerPlayer p, CS_Protocol.RequestOpenEmail r)
    {
        PersonalEmailInfo m = Of(mail, p).FirstOrDefault(o => o.EmailID == r.m_EmailID);
        if (m == null) return;
        SC_Protocol.OpenEmailResult res = new SC_Protocol.OpenEmailResult();
        res.m_EmailID = m.EmailID;
        if (r.m_Type == CS_Protocol.RequestOpenEmail.Type.GetAttachments && m.mailState != EmailState.Get)
        {
            res.m_Result = SC_Protocol.OpenEmailResult.Type.GetAttachments;
            res.value = m.value;
            m.mailState = EmailState.Get;
            SetGold(p, p.data.m_iGoldCoin + m.value);
        }
        else
        {
            res.m_Result = SC_Protocol.OpenEmailResult.Type.Read;
            if (m.mailState == EmailState.UnRead) m.mailState = EmailState.Read;
        }
        p.session.Send(res);
        SyncMail(p);
    }

    /// <summary>The leaderboard: the players with the most gold, highest first.</summary>
    void SendBoard(ServerPlayer p)
    {
        SC_Protocol.SynLeadboard board = new SC_Protocol.SynLeadboard();
        board.m_LeadBoardType = SC_Protocol.SynLeadboard.LeadBoardType.Gold;
        foreach (ServerPlayer o in players.OrderByDescending(o => (ulong)o.data.m_iGoldCoin).Take(20))
            board.leadBoard.Add(new LeadBoardData { m_accountID = o.id, m_NickName = o.data.m_Name, m_value = o.data.m_iGoldCoin });
        p.session?.Send(board);
    }

    /// <summary>New players find a welcome mail; every login brings the mail and the leaderboard.</summary>
    partial void SendMailAndBoard(Session s)
    {
        if (!mail.ContainsKey(s.player)) SendMail(s.player, "欢迎来到捕鱼世界，送您一份见面礼！|欢迎", 2000);
        else SyncMail(s.player);
        SendBoard(s.player);
    }

    void ChangeUserData(ServerPlayer p, CS_Protocol.RequestChgUserData r)
    {
        if (r.m_Type == CS_Protocol.RequestChgUserData.Type.ChgIcon)
        {
            bool ok = r.m_value < Config.icons.Count && Config.icons[r.m_value].m_VIP <= p.data.m_iCurVip;
            if (ok) p.data.m_HeadIconIndex = (byte)r.m_value;
            Announce(p, ok ? SC_Protocol.NoticeAnnouncement.EventType.kOnChgHeadIconSuccess : SC_Protocol.NoticeAnnouncement.EventType.kOnChgHeadIconFail, r.m_value.ToString());
        }
        else
        {
            p.data.m_goldLockPsw = r.m_value;
            Announce(p, SC_Protocol.NoticeAnnouncement.EventType.kOnChgGoldlockSuccess, string.Empty);
        }
    }
}
