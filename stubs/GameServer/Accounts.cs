// The game server stand-in's accounts: register, account login, quick (guest or SDK) login, logout.
using System;
using System.Collections.Generic;
using System.Linq;
using NetCmd;

/// <summary>An account and its player, as the server keeps them.</summary>
public class ServerPlayer
{
    public string account, password, device;
    public ulong id;
    public readonly Guid guid = Guid.NewGuid();
    public readonly NetPlayerData data = new NetPlayerData();
    public Session session;
    public DateTime lastRewardDay = DateTime.MinValue;
    public int room = -1, seat, cannon;
}

public partial class GameServer
{
    public readonly List<ServerPlayer> players = new List<ServerPlayer>();
    readonly Dictionary<Cmd_CS, Action<Session, byte[]>> handlers = new Dictionary<Cmd_CS, Action<Session, byte[]>>();
    ulong nextId = 100001;

    bool HandleJob(Session s, Cmd_CS cmd, byte[] data)
    {
        if (handlers.Count == 0) RegisterHandlers();
        if (!handlers.TryGetValue(cmd, out Action<Session, byte[]> handler)) return false;
        if (s.player == null && cmd != Cmd_CS.kRegisterAccount && cmd != Cmd_CS.kRequestLogin && cmd != Cmd_CS.kQuickLogin) return false;
        handler(s, data);
        return true;
    }

    void RegisterHandlers()
    {
        handlers[Cmd_CS.kRegisterAccount] = (s, d) => Register(s, Read<CS_Protocol.RequestRegisterAccount>(d));
        handlers[Cmd_CS.kRequestLogin] = (s, d) => Login(s, Read<CS_Protocol.RequestLogin>(d));
        handlers[Cmd_CS.kQuickLogin] = (s, d) => QuickLogin(s, Read<CS_Protocol.RequestQuickLogin>(d));
        handlers[Cmd_CS.kRequestLogout] = (s, d) => Logout(s);
        RegisterGameHandlers();
    }

    partial void RegisterGameHandlers();
    partial void LeftGame(ServerPlayer p);
    partial void SendMailAndBoard(Session s);

    /// <summary>The game's own tables (Resources/Cfg/FishCfg.txt), read by the project's GameConfigure.</summary>
    public static GameConfigure Config
    {
        get
        {
            if (GameConfigure.Instance.roomInfoDic.Count == 0) GameConfigure.Instance.Initialize();
            return GameConfigure.Instance;
        }
    }

    /// <summary>What a login brings after the login result: VIP, total purchase, mail and the leaderboard.</summary>
    void LoggedIn(Session s)
    {
        ServerPlayer p = s.player;
        SendVip(p);
        SC_Protocol.SynPlayerCostRMB cost = new SC_Protocol.SynPlayerCostRMB();
        cost.m_iCostRMB = p.data.m_iPurchaseNum;
        s.Send(cost);
        SendMailAndBoard(s);
        if (!string.IsNullOrEmpty(Announcement)) Announce(p, SC_Protocol.NoticeAnnouncement.EventType.kScreenScroll, Announcement);
    }

    /// <summary>The fish and room table with the gift-pack window flag, which the login result's handler reads.</summary>
    void SendFishCfg(Session s)
    {
        SC_Protocol.SynFishCfg cfg = new SC_Protocol.SynFishCfg();
        foreach (KeyValuePair<FishType, FishBaseInfo> fish in Config.fishBaseInfo)
        {
            SC_Protocol.SynFishCfg.Score score = new SC_Protocol.SynFishCfg.Score();
            score.m_fishType = fish.Key;
            score.min = (ushort)(int)fish.Value.m_iScore[0];
            score.max = (ushort)(int)fish.Value.m_iScore[fish.Value.m_iScore.Length - 1];
            cfg.scoreList.Add(score);
        }
        foreach (RoomItemInfo room in Config.roomInfoDic.Values) cfg.m_roomLimitList.Add((ushort)(room.limit / 1000));
        cfg.m_HideNewIapFlag = HideNewIap ? (byte)1 : (byte)0;
        s.Send(cfg);
    }

    /// <summary>Setting: the announcement that scrolls in the hall's bar after each login.</summary>
    public string Announcement = "欢迎来到捕鱼世界，祝您好运！";

    /// <summary>Setting: the client shows the login-reward window rather than the gift-pack window after login.</summary>
    public bool HideNewIap;

    public void SendVip(ServerPlayer p)
    {
        SC_Protocol.SynPlayerVipData vip = new SC_Protocol.SynPlayerVipData();
        vip.m_VipLv = p.data.m_iCurVip;
        vip.m_EffectiveTime = p.data.m_VipExpireTime;
        p.session?.Send(vip);
    }

    public ServerPlayer Find(string account) { return players.FirstOrDefault(p => p.account == account); }

    ServerPlayer Create(string account, string password, string device)
    {
        ServerPlayer p = new ServerPlayer { account = account, password = password, device = device, id = nextId++ };
        p.data.m_Name = string.Empty;
        p.data.m_type = NetPlayerData.Type.NewStart;
        players.Add(p);
        return p;
    }

    void Register(Session s, CS_Protocol.RequestRegisterAccount r)
    {
        SC_Protocol.RegisterAccountResult res = new SC_Protocol.RegisterAccountResult();
        if (Find(r.m_account) != null) res.m_result = SC_Protocol.RegisterAccountResult.Result.kAccountExist;
        else if (players.Count(p => p.device == r.m_RegisterDeviceID && p.password != null) >= MaxRegisterPerDevice)
            res.m_result = SC_Protocol.RegisterAccountResult.Result.kMaxLimit;
        else
        {
            Create(r.m_account, r.m_password, r.m_RegisterDeviceID);
            res.m_result = SC_Protocol.RegisterAccountResult.Result.kSuccess;
        }
        Log("register " + r.m_account + ": " + res.m_result);
        s.Send(res);
    }

    void Login(Session s, CS_Protocol.RequestLogin r)
    {
        ServerPlayer p = Find(r.m_account.m_account);
        SC_Protocol.LoginResult.Result result = p == null ? SC_Protocol.LoginResult.Result.kNotExist
            : p.password != r.m_account.m_password ? SC_Protocol.LoginResult.Result.kAccountError
            : p.session != null ? SC_Protocol.LoginResult.Result.kLoggedIn
            : SC_Protocol.LoginResult.Result.kSuccess;
        Enter(s, p, result, 1);
    }

    void QuickLogin(Session s, CS_Protocol.RequestQuickLogin r)
    {
        ServerPlayer p = Find(r.m_account) ?? Create(r.m_account, null, r.m_deviceId);
        Enter(s, p, p.session != null ? SC_Protocol.LoginResult.Result.kLoggedIn : SC_Protocol.LoginResult.Result.kSuccess, 0);
    }

    /// <summary>On success the player's data and the fish config go first, then the login result, then what a login brings.</summary>
    void Enter(Session s, ServerPlayer p, SC_Protocol.LoginResult.Result result, byte state)
    {
        Log("login " + (p == null ? "?" : p.account) + ": " + result);
        if (result == SC_Protocol.LoginResult.Result.kSuccess)
        {
            s.player = p;
            p.session = s;
            NewDay(p);
            SendPlayerData(p);
            SendFishCfg(s);
        }
        SC_Protocol.LoginResult res = new SC_Protocol.LoginResult();
        res.m_result = result;
        res.m_state = state;
        res.m_userID = p == null ? 0 : p.id;
        s.Send(res);
        if (result == SC_Protocol.LoginResult.Result.kSuccess) LoggedIn(s);
    }

    /// <summary>The daily login reward: claimable again each new day. The count is the days claimed in the streak,
    /// so today's reward is the one at that index; a missed day or the seventh day done starts again at 0.</summary>
    void NewDay(ServerPlayer p)
    {
        DateTime today = DateTime.Today;
        if (p.lastRewardDay == today) { p.data.m_type = NetPlayerData.Type.HaveGet; return; }
        bool goesOn = p.lastRewardDay == today.AddDays(-1) && p.data.m_iLoginRewardNum < 7;
        p.data.m_type = goesOn ? NetPlayerData.Type.ContinutGet : NetPlayerData.Type.NewStart;
        if (!goesOn) p.data.m_iLoginRewardNum = 0;
    }

    public void SendPlayerData(ServerPlayer p)
    {
        p.data.m_iRemainSeconds = ReliefWait(p);
        SC_Protocol.SynPlayerData syn = new SC_Protocol.SynPlayerData();
        syn.m_InstanceGUID = p.guid;
        syn.m_player = p.data;
        p.session?.Send(syn);
    }

    void Logout(Session s)
    {
        Log("logout " + s.player.account);
        SC_Protocol.LogOutResult res = new SC_Protocol.LogOutResult();
        res.m_result = SC_Protocol.LogOutResult.Result.kSuccess;
        s.Send(res);
        Offline(s);
    }

    void Offline(Session s)
    {
        ServerPlayer p = s.player;
        if (p == null) return;
        LeftGame(p);
        if (p.session == s) p.session = null;
        s.player = null;
    }
}
