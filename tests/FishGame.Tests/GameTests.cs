using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    static ServerPlayer Me() { return Harness.Game.Find(SystemInfo.deviceUniqueIdentifier); }

    static Cannon EnterFirstRoom()
    {
        Harness.LoginToHall();
        Harness.Rooms()[0].OnClickEnterRoom();
        Harness.Run(() => UIStateManage.Instance.CurState == UI_STATE.GamingWindow && Object.FindObjectOfType<GameSceneUnload>() != null);
        Harness.Frames(2);
        return Object.FindObjectsOfType<FishBasePlayer>().Single(p => p.m_BelongType == BelongType.Own).cannon;
    }

    [Fact]
    public void ATouchFiresABulletThatKillsAFishForTheServersScore()
    {
        Cannon cannon = EnterFirstRoom();
        Harness.Run(() => Object.FindObjectsOfType<FishAttribute>().Any(), 15f);
        FishAttribute fish = Object.FindObjectsOfType<FishAttribute>().First();
        lock (Harness.Game.state) Harness.Game.SendPump(Me(), fish.fishType, 100);
        Harness.Run(() => FishGameApp.Instance.DataCenter.m_bigFishPump.ContainsKey(fish.fishType));

        long gold = FishGameApp.Instance.DataCenter.GetPlayerGoldCoin();
        int cost = GameConfigure.Instance.roomCannonInfoDic[0][FishGameApp.Instance.GameState.CurCannonIndex].score;
        Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(640f, 500f) });
        Harness.Frames(1);
        Bullet bullet = Object.FindObjectsOfType<Bullet>().Single();
        Assert.Equal(1, cannon.curBulletNum);
        Assert.Equal(gold - cost, FishGameApp.Instance.DataCenter.GetPlayerGoldCoin());

        PlayerLoop.Call(bullet.GetComponentInChildren<BulletTrigger>(), "OnTriggerEnter", fish.GetComponentInChildren<Collider>());
        Assert.Equal(0, cannon.curBulletNum);
        Harness.Run(() => FishGameApp.Instance.DataCenter.GetPlayerGoldCoin() == gold - cost + fish.GetScore() * cost);
        Assert.Equal((ulong)(gold - cost + fish.GetScore() * cost), (ulong)Me().data.m_iGoldCoin);
    }
}
