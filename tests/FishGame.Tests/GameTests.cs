/*
 * Plays the game through the client and the harness server, and tests single parts directly.
 * EnterFirstRoom logs in, enters the first hall room and returns the own player's cannon. The
 * touch test has the server send pump values for every fish type so fish appear, fires at one with
 * a fake touch, and follows the gold through cost, reward and server sync. Other tests drive a
 * robot player, call FishDieJudge against a data center swapped in by reflection, move a looping
 * bullet one frame, and load GameScene to check seating.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// The harness player is stored on the server with the device id as its account.
    /// </summary>
    static ServerPlayer Me() { return Harness.Game.Find(SystemInfo.deviceUniqueIdentifier); }

    static Cannon EnterFirstRoom()
    {
        Harness.LoginToHall();
        Harness.Rooms()[0].OnClickEnterRoom();
        Harness.Run(() => UIStateManage.Instance.CurState == UI_STATE.GamingWindow && Object.FindObjectOfType<GameSceneUnload>() != null);
        // Two further frames run before the players are searched; Single fails unless exactly one
        // player has BelongType.Own.
        Harness.Frames(2);
        return Object.FindObjectsOfType<FishBasePlayer>().Single(p => p.m_BelongType == BelongType.Own).cannon;
    }

    static FishAttribute FishOnScreen()
    {
        // A fish counts as on screen when its world x lies within ±5 and its y within ±3; the
        // result is null when none does.
        return Object.FindObjectsOfType<FishAttribute>().FirstOrDefault(f => Mathf.Abs(f.transform.position.x) < 5f && Mathf.Abs(f.transform.position.y) < 3f);
    }

    [Fact]
    public void ATouchFiresABulletThatMeetsAFishAndKillsItForTheServersScore()
    {
        Cannon cannon = EnterFirstRoom();
        // Under the server's state lock, each fish type gets a pump entry of 100 for the harness
        // player; the wait needs the client to hold every entry and a fish in range, with an extra
        // 15f argument.
        lock (Harness.Game.state) foreach (FishType type in GameConfigure.Instance.fishBaseInfo.Keys) Harness.Game.SendPump(Me(), type, 100);
        Harness.Run(() => FishGameApp.Instance.DataCenter.m_bigFishPump.Count == GameConfigure.Instance.fishBaseInfo.Count && FishOnScreen() != null, 15f);

        long gold = FishGameApp.Instance.DataCenter.GetPlayerGoldCoin();
        // Cost of one shot: the score of the current cannon level in room 0's cannon table.
        int cost = GameConfigure.Instance.roomCannonInfoDic[0][FishGameApp.Instance.GameState.CurCannonIndex].score;
        // The fish's world position is turned into a screen point so the fake touch lands on it.
        Vector3 aim = Camera.main.WorldToScreenPoint(FishOnScreen().transform.position);
        Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(aim.x, aim.y) });
        Harness.Frames(1);
        // One frame after the touch there is exactly one bullet from this cannon, and the gold is
        // already lowered by the shot's cost.
        Assert.Single(Object.FindObjectsOfType<Bullet>(), b => b.cannon == cannon);
        Assert.Equal(1, cannon.curBulletNum);
        Assert.Equal(gold - cost, FishGameApp.Instance.DataCenter.GetPlayerGoldCoin());

        Harness.Run(() => cannon.curBulletNum == 0 && !Object.FindObjectsOfType<Bullet>().Any(b => b.cannon == cannon));
        // When the bullet is gone the gold must rise above the lowered amount, and then the
        // server's gold must equal the client's.
        Harness.Run(() => FishGameApp.Instance.DataCenter.GetPlayerGoldCoin() > gold - cost);
        Harness.Run(() => (ulong)Me().data.m_iGoldCoin == (ulong)FishGameApp.Instance.DataCenter.GetPlayerGoldCoin());

        int level = FishGameApp.Instance.GameState.CurCannonIndex;
        cannon.OnClickRightBtn();
        // Right steps the level up with wrap-around, so with four levels index 3 goes to 0; left
        // then steps it back.
        Harness.Run(() => FishGameApp.Instance.GameState.CurCannonIndex == (level + 1) % GameConfigure.Instance.roomCannonInfoDic[0].Count);
        cannon.OnClickLeftBtn();
        Harness.Run(() => FishGameApp.Instance.GameState.CurCannonIndex == level);

        // A hit notice for another player's guid must not show the own UI_HuafeiNum message with
        // the score 7.
        SC_Protocol.NoticeUserHitFish other = new SC_Protocol.NoticeUserHitFish { net_guid = System.Guid.NewGuid(), m_type = FishType.HuaFeiFish, m_iScore = 7 };
        NetLogicFunc.SC_OnNoticeUserHitFish(other);
        Assert.False(Harness.Said(UICommon.LocalizationStringFormat("UI_HuafeiNum", 7)));
    }

    [Fact]
    public void ARobotsCannonFindsAFishAndFiresAndStopsWhenTheRobotLeaves()
    {
        EnterFirstRoom();
        NetLogicFunc.RequestRobotJoin();
        // Waits, with 20f as the extra argument, for a bullet whose cannon belongs to a robot
        // player.
        Harness.Run(() => Object.FindObjectsOfType<Bullet>().Any(b => b.cannon.m_Player.m_BelongType == BelongType.Robot), 20f);
        FishBasePlayer robot = Object.FindObjectsOfType<Bullet>().First(b => b.cannon.m_Player.m_BelongType == BelongType.Robot).cannon.m_Player;
        NetLogicFunc.RequestRobotCancel(CS_Protocol.RequestRobotCancel.Type.Appoint, robot.net_guid);
        Harness.Run(() => !robot.cannon.gameObject.activeInHierarchy);
        // After the robot's cannon goes inactive, frames keep running until five seconds of game
        // time have passed with the robot gone.
        float until = Time.time + 5f;
        Harness.Run(() => Time.time > until);
    }

    [Fact]
    public void FishDieJudgeFollowsPumpEntriesScoresRobotsAndSpecialFish()
    {
        GameDataCenter data = new GameDataCenter();
        data.SetPlayerData(new NetPlayerData());
        // The fresh data center is written into FishGameApp's private m_DataCenter field, so the
        // judge reads these values.
        FishGameApp.Instance.GetType().GetField("m_DataCenter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(FishGameApp.Instance, data);
        FishDieJudge judge = FishDieJudge.Instance;
        data.m_bigFishPump[FishType.Fish05] = 100;
        // A pump entry of 100 gives a death and is removed; an entry of 0 gives none.
        Assert.True(judge.JudgeDeath(6, FishType.Fish05, false, 0, null));
        Assert.False(data.m_bigFishPump.ContainsKey(FishType.Fish05));
        data.m_bigFishPump[FishType.Fish06] = 0;
        Assert.False(judge.JudgeDeath(7, FishType.Fish06, false, 0, null));

        data.m_PumpValue = -1000;
        // With m_PumpValue at -1000, a fish dies for a first argument of 1 but not 0, and
        // FishType.None does not die.
        Assert.True(judge.JudgeDeath(1, FishType.Fish01, false, 0, null));
        Assert.False(judge.JudgeDeath(0, FishType.Fish01, false, 0, null));
        Assert.False(judge.JudgeDeath(1, FishType.None, false, 0, null));
        data.m_PumpValue = 1.0;
        // With m_PumpValue at 1.0, none of 50 tries may kill the fish.
        Assert.False(Enumerable.Range(0, 50).Any(i => judge.JudgeDeath(1, FishType.Fish01, false, 0, null)));

        FishBasePlayer stranger = new GameObject("stranger").AddComponent<FishBasePlayer>();
        // A robot shot from a player unknown to the game does not kill.
        Assert.False(judge.JudgeDeath(1, FishType.Fish01, true, 0, stranger));
        // Special fish follow their manager data: HuaFei data with m_bCanDie false, or no
        // gold-ship data at all, gives no death.
        GameHuafeiFishMgr.s_HuafeiData = new SpecialFishData { m_bCanDie = false };
        Assert.False(judge.JudgeDeath(5, FishType.HuaFeiFish, false, 2, null));
        GameGoldShipFishMgr.s_GoldShipData = null;
        Assert.False(judge.JudgeDeath(5, FishType.Ship, false, 2, null));
    }

    [Fact]
    public void ALoopBulletBouncesOffTheScreenEdge()
    {
        PlayerLoop.Reset();
        PlayerLoop.Spawn("Main Camera", typeof(Camera)).tag = "MainCamera";
        Bullet bullet = PlayerLoop.Spawn("bullet", typeof(Bullet)).GetComponent<Bullet>();
        // A looping bullet at x = 7 moves right at speed 1; after one 0.1 s frame its direction
        // must point left and its x must equal the world x of the screen's right edge.
        bullet.SetMoveType(BulletMoveType.bLoop);
        bullet.speed = 1f;
        bullet.transform.position = new Vector3(7f, 0f, 0f);
        // direction is private, so reflection sets it here and reads it back after the frame.
        typeof(Bullet).GetField("direction", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(bullet, new Vector3(1f, 0f, 0f));
        PlayerLoop.Frame(0.1f);
        Vector3 direction = (Vector3)typeof(Bullet).GetField("direction", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(bullet);
        Assert.Equal(-1f, direction.x);
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f)).x, bullet.transform.position.x);
    }

    [Fact]
    public void GamePlayerMgrSeatsTheOwnPlayerInTheBottomRow()
    {
        Harness.LoginToHall();
        System.Guid me = FishGameApp.Instance.DataCenter.GetSelfGUID();
        System.Guid other = System.Guid.NewGuid();
        FishGameApp.Instance.GameState.CurRoomIndex = 0;
        FishGameApp.Instance.DataCenter.RoomMemberInfo = new System.Collections.Generic.List<NetRoomMemberInfo>
        {
            new NetRoomMemberInfo { net_guid = other, m_Index = 0, m_BelongType = BelongType.Other, m_name = "o", m_iGoldCoin = 100UL, m_iCannonIndex = (byte)0 },
            new NetRoomMemberInfo { net_guid = me, m_Index = 3, m_BelongType = BelongType.Own, m_name = "me", m_iGoldCoin = 100UL, m_iCannonIndex = (byte)0 },
        };
        Application.LoadLevelAdditiveAsync("GameScene");
        Harness.Frames(3);
        // Seats are the children whose names start with Player, sorted by name; the own member
        // index 3 lands on seats[1], the other player's index 0 on seats[2], and seats[0] stays
        // empty.
        FishBasePlayer[] seats = Object.FindObjectOfType<GamePlayerMgr>().GetComponentsInChildren<FishBasePlayer>(true).Where(p => p.name.StartsWith("Player")).OrderBy(p => p.name).ToArray();
        Assert.Equal(me, seats[1].net_guid);
        Assert.Equal(other, seats[2].net_guid);
        Assert.Equal(System.Guid.Empty, seats[0].net_guid);
    }
}
