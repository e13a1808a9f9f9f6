// The game server stand-in's hall and rooms: nicknames, entering and leaving rooms, robots, firing,
// cannon changes, hits, the phone-credit fish and the gold ship, announcements and gold syncs.
using System;
using System.Collections.Generic;
using System.Linq;
using NetCmd;

/// <summary>A seat in a room: a player, or a robot the server plays.</summary>
public class RoomMember
{
    public Guid guid;
    public byte seat, cannon, vip;
    public string name;
    public ulong gold;
    public ServerPlayer player;
}

public class Room
{
    public int index;
    public readonly List<RoomMember> members = new List<RoomMember>();
}

public partial class GameServer
{
    public readonly List<Room> rooms = new List<Room>();
    readonly Random random = new Random();
    /// <summary>The pump value (in thousandths) sent on entering a room.</summary>
    public ushort PumpValue = 20;

    partial void RegisterGameHandlers()
    {
        handlers[Cmd_CS.kCreateRoleName] = (s, d) => CreateName(s.player, Read<CS_Protocol.RequestCreateRoleName>(d).m_name);
        handlers[Cmd_CS.kRequestEnterRoom] = (s, d) => EnterRoom(s.player, Read<CS_Protocol.RequestEnterRoom>(d));
        handlers[Cmd_CS.kRequestLeaveRoom] = (s, d) => LeaveRoom(s.player);
        handlers[Cmd_CS.kRequestRobotJoin] = (s, d) => RobotJoin(s.player);
        handlers[Cmd_CS.kRequestRobotCancel] = (s, d) => RobotCancel(s.player, Read<CS_Protocol.RequestRobotCancel>(d));
        handlers[Cmd_CS.kRequestChgCannon] = (s, d) => ChangeCannon(s.player, Read<CS_Protocol.RequestChgCannon>(d).m_index);
        handlers[Cmd_CS.kRequestFire] = (s, d) => Fire(s.player, Read<CS_Protocol.ReuqestFire>(d).m_iCannonIndex);
        handlers[Cmd_CS.kOnHitFish] = (s, d) => HitFish(s.player, Read<CS_Protocol.OnHitFish>(d));
        handlers[Cmd_CS.kRequestAddMoney] = (s, d) => AddGold(s.player, (int)Read<CS_Protocol.AddMoney>(d).m_iCount);
        handlers[Cmd_CS.kRefeshHuafei] = (s, d) => RefreshHuafei(s, Read<CS_Protocol.RefeshHuafeiFish>(d).m_score);
        handlers[Cmd_CS.kRefeshSpecialFish] = (s, d) => RefreshSpecial(s, Read<CS_Protocol.RefeshSpecialFish>(d).m_score);
        RegisterShopHandlers();
    }

    partial void RegisterShopHandlers();

    void CreateName(ServerPlayer p, string name)
    {
        bool refused = string.IsNullOrEmpty(name) || name.Length > 16 || players.Any(o => o != p && o.data.m_Name == name);
        if (!refused) p.data.m_Name = name;
        Announce(p, refused ? SC_Protocol.NoticeAnnouncement.EventType.kNickNameError : SC_Protocol.NoticeAnnouncement.EventType.kNickNameSuccess, name);
    }

    public void Announce(ServerPlayer p, SC_Protocol.NoticeAnnouncement.EventType type, string content)
    {
        SC_Protocol.NoticeAnnouncement a = new SC_Protocol.NoticeAnnouncement();
        a.m_eventType = type;
        a.m_content = content;
        p.session?.Send(a);
    }

    /// <summary>A scrolling announcement to every player online.</summary>
    public void AnnounceToAll(string content)
    {
        lock (state) foreach (ServerPlayer p in players.Where(o => o.session != null).ToList())
            Announce(p, SC_Protocol.NoticeAnnouncement.EventType.kScreenScroll, content);
    }

    Room RoomOf(ServerPlayer p) { return rooms.FirstOrDefault(r => r.members.Any(m => m.player == p)); }
    RoomMember MemberOf(ServerPlayer p) { return RoomOf(p)?.members.First(m => m.player == p); }

    NetRoomMemberInfo Info(RoomMember m, ServerPlayer viewer)
    {
        NetRoomMemberInfo info = new NetRoomMemberInfo();
        info.net_guid = m.guid;
        info.m_Index = m.seat;
        info.m_BelongType = m.player == null ? BelongType.Robot : m.player == viewer ? BelongType.Own : BelongType.Other;
        info.m_name = m.name;
        info.m_iGoldCoin = m.gold;
        info.m_iCannonIndex = m.cannon;
        info.m_VipLv = m.vip;
        return info;
    }

    void EnterRoom(ServerPlayer p, CS_Protocol.RequestEnterRoom r)
    {
        RoomItemInfo cfg;
        if (RoomOf(p) != null || !Config.roomInfoDic.TryGetValue(r.m_RoomType, out cfg) || p.data.m_iGoldCoin < (ulong)cfg.limit)
        {
            Log("enter room " + r.m_RoomType + " refused for " + p.account);
            p.session.Send(new SC_Protocol.EnterRoomFail());
            return;
        }
        Room room = rooms.FirstOrDefault(o => o.index == r.m_RoomType && o.members.Count < 4);
        if (room == null) rooms.Add(room = new Room { index = r.m_RoomType });
        RoomMember me = new RoomMember { guid = p.guid, seat = FreeSeat(room), cannon = r.m_CannonIndex, vip = p.data.m_iCurVip, name = p.data.m_Name, gold = p.data.m_iGoldCoin, player = p };
        room.members.Add(me);
        Log(p.account + " enters room " + room.index + " at seat " + me.seat);
        SC_Protocol.EnterRoomSuccess ok = new SC_Protocol.EnterRoomSuccess();
        ok.m_roomIndex = (byte)room.index;
        ok.m_PumpValue = PumpValue;
        foreach (RoomMember m in room.members) ok.m_MemberList.Add(Info(m, p));
        p.session.Send(ok);
        SendPump(p, FishType.None, 0);
        foreach (RoomMember m in room.members.Where(o => o.player != null && o.player != p))
        {
            SC_Protocol.NoticeUserEnterRoom notice = new SC_Protocol.NoticeUserEnterRoom();
            notice.member = Info(me, m.player);
            m.player.session?.Send(notice);
        }
    }

    static byte FreeSeat(Room room)
    {
        for (byte seat = 0; seat < 4; seat++) if (room.members.All(m => m.seat != seat)) return seat;
        return 0;
    }

    /// <summary>The room's pump (the share kept back, in thousandths) and, for one fish type, a kill
    /// chance in percent that the client uses for that fish's next kill.</summary>
    public void SendPump(ServerPlayer p, FishType fish, byte killPercent)
    {
        SC_Protocol.SynPlayerPump pump = new SC_Protocol.SynPlayerPump();
        pump.m_iPump = PumpValue;
        pump.m_FishType = fish;
        pump.m_SingleFishPump = killPercent;
        p.session?.Send(pump);
    }

    void LeaveRoom(ServerPlayer p)
    {
        SC_Protocol.LeaveRoomResult res = new SC_Protocol.LeaveRoomResult();
        res.m_result = RoomOf(p) == null ? SC_Protocol.LeaveRoomResult.Result.kFailure : SC_Protocol.LeaveRoomResult.Result.kSuccess;
        LeftGame(p);
        p.session?.Send(res);
    }

    /// <summary>A player leaves its room; its robots go with it when no player is left.</summary>
    partial void LeftGame(ServerPlayer p)
    {
        Room room = RoomOf(p);
        if (room == null) return;
        RoomMember me = room.members.First(m => m.player == p);
        room.members.Remove(me);
        if (room.members.All(m => m.player == null)) { rooms.Remove(room); return; }
        ToOthers(room, null, () => { SC_Protocol.NoticeUserLeaveRoom n = new SC_Protocol.NoticeUserLeaveRoom(); n.net_guid = me.guid; return n; });
    }

    /// <summary>Sends a message to every player in the room but one.</summary>
    void ToOthers(Room room, ServerPlayer except, Func<BaseProtocol> message)
    {
        foreach (RoomMember m in room.members.Where(o => o.player != null && o.player != except).ToList())
            m.player.session?.Send(message());
    }

    void RobotJoin(ServerPlayer p)
    {
        Room room = RoomOf(p);
        if (room == null || room.members.Count >= 4) return;
        int cannons = Config.roomCannonInfoDic[room.index].Count;
        RoomMember robot = new RoomMember { guid = Guid.NewGuid(), seat = FreeSeat(room), cannon = (byte)random.Next(cannons), vip = (byte)random.Next(3), name = "渔夫" + random.Next(100, 999) };
        // In the newbie room the client sends away a robot with more gold than the next room's limit.
        int top = room.index == RoomType.NEWBIE_ROOM ? Config.roomInfoDic[1].limit : 20000;
        robot.gold = (ulong)(Config.roomInfoDic[room.index].limit + random.Next(2000, top));
        room.members.Add(robot);
        Log("robot " + robot.name + " joins room " + room.index + " at seat " + robot.seat);
        ToOthers(room, null, () => { SC_Protocol.NoticeUserEnterRoom n = new SC_Protocol.NoticeUserEnterRoom(); n.member = Info(robot, null); return n; });
    }

    void RobotCancel(ServerPlayer p, CS_Protocol.RequestRobotCancel r)
    {
        Room room = RoomOf(p);
        if (room == null) return;
        List<RoomMember> robots = room.members.Where(m => m.player == null).ToList();
        RoomMember robot = r.m_type == CS_Protocol.RequestRobotCancel.Type.Appoint ? robots.FirstOrDefault(m => m.guid == r.m_robotGUID)
            : robots.Count == 0 ? null : robots[random.Next(robots.Count)];
        if (robot == null) return;
        room.members.Remove(robot);
        ToOthers(room, null, () => { SC_Protocol.NoticeUserLeaveRoom n = new SC_Protocol.NoticeUserLeaveRoom(); n.net_guid = robot.guid; return n; });
    }

    void ChangeCannon(ServerPlayer p, byte index)
    {
        RoomMember me = MemberOf(p);
        if (me == null || index >= Config.roomCannonInfoDic[RoomOf(p).index].Count) return;
        me.cannon = index;
        ToOthers(RoomOf(p), null, () => { SC_Protocol.NoticeUserChgCannon n = new SC_Protocol.NoticeUserChgCannon(); n.net_guid = me.guid; n.m_iCannonIndex = index; return n; });
    }

    int Multiple(Room room, int cannon)
    {
        List<CannonInfo> list = Config.roomCannonInfoDic[room.index];
        return list[Math.Min(Math.Max(cannon, 0), list.Count - 1)].score;
    }

    /// <summary>A shot costs the cannon's multiple in gold.</summary>
    void Fire(ServerPlayer p, byte cannon)
    {
        Room room = RoomOf(p);
        SC_Protocol.RequestFireResult res = new SC_Protocol.RequestFireResult();
        ulong cost = room == null ? 0 : (ulong)Multiple(room, cannon);
        if (room == null || p.data.m_iGoldCoin < cost)
        {
            res.m_result = SC_Protocol.RequestFireResult.Result.kFail;
            p.session.Send(res);
            return;
        }
        SetGold(p, p.data.m_iGoldCoin - cost);
        res.m_result = SC_Protocol.RequestFireResult.Result.kSuccess;
        p.session.Send(res);
        RoomMember me = MemberOf(p);
        ToOthers(room, p, () => { SC_Protocol.NoticeUserFire n = new SC_Protocol.NoticeUserFire(); n.net_guid = me.guid; n.m_iCannonIndex = cannon; return n; });
    }

    /// <summary>A kill pays the fish's score (within its configured range) times the cannon's multiple;
    /// the phone-credit fish pays cards instead of gold.</summary>
    void HitFish(ServerPlayer p, CS_Protocol.OnHitFish hit)
    {
        Room room = RoomOf(p);
        if (room == null) return;
        if (hit.m_score == 0) { Log(p.account + " misses"); return; }
        FishBaseInfo fish;
        uint score = 0;
        if (Config.fishBaseInfo.TryGetValue(hit.m_type, out fish))
        {
            int min = fish.m_iScore[0], max = fish.m_iScore[fish.m_iScore.Length - 1];
            bool light = hit.m_type == FishType.FullScreenFish || hit.m_type == FishType.HalfScreenFish;
            score = light ? hit.m_score : (uint)Math.Min(Math.Max((int)hit.m_score, min), max);
        }
        SC_Protocol.NoticeUserHitFish n = new SC_Protocol.NoticeUserHitFish();
        n.net_guid = p.guid;
        n.m_type = hit.m_type;
        if (hit.m_type == FishType.HuaFeiFish)
        {
            n.m_iScore = score;
            p.data.m_iHuafeiCard = p.data.m_iHuafeiCard + score;
        }
        else
        {
            n.m_iScore = score * (uint)Multiple(room, hit.m_iCannonIndex);
            p.data.m_totleKillFishScore += n.m_iScore;
        }
        Log(p.account + " kills " + hit.m_type + " for " + n.m_iScore);
        ToOthers(room, null, () => n);
        if (hit.m_type != FishType.HuaFeiFish) SetGold(p, p.data.m_iGoldCoin + n.m_iScore);
    }

    void AddGold(ServerPlayer p, int count)
    {
        long gold = (long)(ulong)p.data.m_iGoldCoin + count;
        SetGold(p, (ulong)Math.Max(0, gold));
    }

    /// <summary>Sets a player's gold and syncs it to the player and its room.</summary>
    public void SetGold(ServerPlayer p, ulong gold)
    {
        p.data.m_iGoldCoin = gold;
        RoomMember me = MemberOf(p);
        if (me != null) me.gold = gold;
        SC_Protocol.SynPlayerGoldCoin syn = new SC_Protocol.SynPlayerGoldCoin();
        syn.m_InstanceGUID = p.guid;
        syn.m_iGoldCoin = gold;
        Room room = RoomOf(p);
        if (room == null) p.session?.Send(syn);
        else ToOthers(room, null, () => syn);
    }

    /// <summary>The phone-credit fish and the gold ship may die (an even chance) with a probability
    /// that grows with the shot's score.</summary>
    void RefreshHuafei(Session s, ushort score)
    {
        SC_Protocol.RefeshHuafeiFishResult res = new SC_Protocol.RefeshHuafeiFishResult();
        res.m_Probability = Odds(score);
        res.m_dieType = random.Next(100) < 50 ? SC_Protocol.RefeshHuafeiFishResult.DieType.kCanDie : SC_Protocol.RefeshHuafeiFishResult.DieType.kNoDie;
        s.Send(res);
    }

    void RefreshSpecial(Session s, ushort score)
    {
        SC_Protocol.RefeshSpecialFishResult res = new SC_Protocol.RefeshSpecialFishResult();
        res.m_Probability = Odds(score);
        res.m_dieType = random.Next(100) < 50 ? SC_Protocol.RefeshSpecialFishResult.DieType.kCanDie : SC_Protocol.RefeshSpecialFishResult.DieType.kNoDie;
        s.Send(res);
    }

    static byte Odds(ushort score) { return (byte)Math.Min(100, 5 + score / 10); }
}
