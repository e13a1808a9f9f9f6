/*
 * Covers the hall's reward paths for a fresh guest: relief coins gated by a server countdown,
 * one-time gift codes, the first login-reward claim, VIP upgrades gated by total purchase, and the
 * remaining-time formatter. Server records are reached through Me and changed under Game.state's
 * lock. Client results are read from the data center and from transcript lines. Amounts are taken
 * from GameConfigure wherever the config decides them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RewardTests
{
    /// <summary>
    /// Looks up the server record for the current device identifier; it is called each time rather
    /// than cached, so every read is fresh.
    /// </summary>
    static ServerPlayer Me() { return Harness.Game.Find(SystemInfo.deviceUniqueIdentifier); }

    [Fact]
    public void ABrokePlayerClaimsReliefCoinsOnceTheCountdownHasPassed()
    {
        Harness.LoginToHall();
        UIStateManage.SetState(UI_STATE.RoomWindow | UI_STATE.RewardWindow);
        Harness.Frames(1);
        RewardItem first = UnityEngine.Object.FindObjectsOfType<RewardItem>().First();
        // At 500 gold the countdown has not yet passed, so this first claim must leave gold at 500
        // and pay nothing.
        lock (Harness.Game.state) Harness.Game.SetGold(Me(), 500);
        first.OnClickReward();
        Harness.Run(() => FishGameApp.Instance.DataCenter.GetPlayerGoldCoin() == 500);
        Assert.False(Harness.Said("获得1000金币"));

        // Setting nextRelief to now makes the countdown due. claimed is the number of reliefs
        // already taken and is used as the key into rewardInfoDic: with 0 claims so far, entry 0's
        // amount is paid.
        lock (Harness.Game.state) Harness.Game.nextRelief[Me()] = DateTime.Now;
        int claimed = Me().data.m_iAwardNum;
        first.OnClickReward();
        Harness.Run(() => Harness.Said("获得" + GameConfigure.Instance.rewardInfoDic[claimed].num + "金币"));
        // The client's claim count rises by one, and its gold becomes 500 plus that entry's
        // amount.
        Assert.Equal(claimed + 1, (int)FishGameApp.Instance.DataCenter.PlayerAwardNum);
        Harness.Run(() => FishGameApp.Instance.DataCenter.GetPlayerGoldCoin() == 500 + GameConfigure.Instance.rewardInfoDic[claimed].num);
    }

    [Fact]
    public void GiftCodesWorkOnceAndAnEmptyCodeIsNotSent()
    {
        Harness.LoginToHall();
        UIStateManage.SetState(UI_STATE.RoomWindow | UI_STATE.GiftWindow);
        Harness.Frames(1);
        UIGift gift = UnityEngine.Object.FindObjectOfType<UIGift>();
        // Submitting with nothing typed must only produce the prompt.
        gift.OnClickSumbit();
        Assert.True(Harness.Said("请输入兑换码"));
        long before = FishGameApp.Instance.DataCenter.GetPlayerGoldCoin();
        Player.Type("UIGift", "input", "welcome88");
        gift.OnClickSumbit();
        Harness.Run(() => Harness.Said("获得8800金币"));
        Harness.Run(() => FishGameApp.Instance.DataCenter.GetPlayerGoldCoin() == before + 8800);
        // The same code typed a second time must be refused as invalid or already used.
        Player.Type("UIGift", "input", "welcome88");
        gift.OnClickSumbit();
        Harness.Run(() => Harness.Said("兑换码无效或已使用"));
    }

    [Fact]
    public void ANewPlayersFirstClaimPaysDayOneOnceAndVipUpgradesByTotalPurchase()
    {
        Harness.LoginToHall();
        Assert.Equal(0, FishGameApp.Instance.DataCenter.LoginRewardNum);
        int replies = 0;
        // replies counts login-reward answers, so a second click that changes nothing can still be
        // waited on; Harness.Boot clears this handler before the next run.
        NetGameDelegate.OnNoticeLoginRewardResult += r => replies++;
        ulong before = Me().data.m_iGoldCoin;
        UIStateManage.SetState(UI_STATE.RoomWindow | UI_STATE.LoginReward);
        Harness.Frames(1);
        Assert.Equal(7, UnityEngine.Object.FindObjectsOfType<LoginRewardItem>().Length);
        UnityEngine.Object.FindObjectsOfType<LoginRewardItem>()[0].OnClickGetReward();
        Harness.Run(() => replies == 1);
        Assert.True(Harness.Said("获得" + GameConfigure.Instance.loginRewardDic[0].m_num + "金币"));
        Assert.Equal(before + (ulong)GameConfigure.Instance.loginRewardDic[0].m_num, (ulong)Me().data.m_iGoldCoin);
        // haveGetObj is private, so reflection reads it to check that the item shows as claimed.
        GameObject got = (GameObject)typeof(LoginRewardItem).GetField("haveGetObj", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(UnityEngine.Object.FindObjectsOfType<LoginRewardItem>()[0]);
        Assert.True(got.activeSelf);
        UnityEngine.Object.FindObjectsOfType<LoginRewardItem>()[0].OnClickGetReward();
        Harness.Run(() => replies == 2);
        // The repeated claim gets an answer, but gold stays at before plus day one's amount.
        Assert.Equal(before + (ulong)GameConfigure.Instance.loginRewardDic[0].m_num, (ulong)Me().data.m_iGoldCoin);

        UIStateManage.SetState(UI_STATE.RoomWindow | UI_STATE.VIPWindow);
        Harness.Frames(2);
        Assert.Equal(GameConfigure.Instance.VipCfgDic.Count, UnityEngine.Object.FindObjectsOfType<UIVIPEachItem>().Length);
        // level is one above the current VIP. VipCfgDic is indexed from zero, so level 1 reads
        // entry 0's m_NeedRMB.
        byte level = (byte)(Me().data.m_iCurVip + 1);
        // With no purchases the upgrade is refused; setting m_iPurchaseNum to exactly the needed
        // amount then lets it through.
        lock (Harness.Game.state) Me().data.m_iPurchaseNum = 0;
        NetLogicFunc.RequestUpgradeVIP(level);
        Harness.Run(() => Harness.Said("VIP激活失败"));
        lock (Harness.Game.state) Me().data.m_iPurchaseNum = (uint)GameConfigure.Instance.VipCfgDic[level - 1].m_NeedRMB;
        NetLogicFunc.RequestUpgradeVIP(level);
        Harness.Run(() => FishGameApp.Instance.DataCenter.PlayerCurVIP == level);
        Assert.True(Harness.Said("恭喜成为VIP" + level));
    }

    [Fact]
    public void RemainingTimeShowsDaysForVipAndAClockOtherwise()
    {
        Localization.Load((TextAsset)Resources.Load("Localization"));
        // With the flag on, 2 days 3 hours 4 minutes 5 seconds shows days, hours and minutes and
        // drops the seconds. With it off, 1 day 3 hours becomes 27 hours on a clock, and negative
        // input shows zero.
        Assert.Equal("2天3小时4分", UICommon.GetRemainTimeFromSecond(2 * 86400 + 3 * 3600 + 4 * 60 + 5, true));
        Assert.Equal("27:04:05", UICommon.GetRemainTimeFromSecond(86400 + 3 * 3600 + 4 * 60 + 5, false));
        Assert.Equal("00:00:00", UICommon.GetRemainTimeFromSecond(-3, false));
    }
}
