/*
 * Drives three hall screens end to end against the harness's game server: the welcome mail and its
 * one-time gold claim, the leaderboard's order, and the player-info window's icon change and
 * gold-lock password. Each test starts from Harness.LoginToHall, which logs in a guest with a
 * fresh device id, so no player state carries over between tests. Checks read the client's data
 * center, the server's record of the player, or transcript lines found by Harness.Said.
 */
using System.Linq;
using NetBox;
using UnityEngine;
using Xunit;

public class MailAndInfoTests
{
    [Fact]
    public void TheWelcomeMailIsReadAndItsGoldClaimedOnce()
    {
        Harness.LoginToHall();
        // me is the server's record for the current device identifier, so it shows what the server
        // holds rather than what the client displays.
        ServerPlayer me = Harness.Game.Find(SystemInfo.deviceUniqueIdentifier);
        UIStateManage.SetState(UI_STATE.RoomWindow | UI_STATE.EmailWindow);
        Harness.Frames(1);
        EmailItem item = Object.FindObjectsOfType<EmailItem>().Single();
        Assert.True(Harness.Said("欢迎来到捕鱼世界，送您一份见面礼！"));
        item.OnClickDetail();
        Harness.Run(() => Harness.Said("附件：2000金币"));
        Object.FindObjectOfType<EmailDetail>().OnClickGetBtn();
        // The 7000 is the starting gold plus the mail's 2000 attachment, so this holds only if a
        // new guest starts with 5000.
        Harness.Run(() => Harness.Said("获得2000金币") && FishGameApp.Instance.DataCenter.GetPlayerGoldCoin() == 7000);
        Assert.Equal(EmailState.Get, FishGameApp.Instance.DataCenter.EmailList.Single().mailState);
        // A second claim on the already-claimed mail must leave the server's gold at 7000; the
        // three frames give any reply time to arrive.
        Object.FindObjectOfType<EmailDetail>().OnClickGetBtn();
        Harness.Frames(3);
        Assert.Equal(7000UL, (ulong)me.data.m_iGoldCoin);
    }

    [Fact]
    public void TheLeaderboardListsThePlayersByGold()
    {
        Harness.LoginToHall();
        UIStateManage.SetState(UI_STATE.LeadBoardWindow);
        Harness.Frames(1);
        Assert.Equal(FishGameApp.Instance.DataCenter.LeadBoardList.Count, Object.FindObjectsOfType<LeadboardItem>().Length);
        Assert.True(FishGameApp.Instance.DataCenter.LeadBoardList.Count > 0);
        // Zip pairs each entry with the next, so every adjacent pair must be non-increasing: 9000,
        // 7000, 7000 passes and 7000, 9000 fails.
        Assert.True(FishGameApp.Instance.DataCenter.LeadBoardList.Zip(FishGameApp.Instance.DataCenter.LeadBoardList.Skip(1), (a, b) => a.m_value >= b.m_value).All(x => x));
    }

    [Fact]
    public void TheIconChangesWithinTheVipAndTheCoinLockIsAskedAtTheNextLogin()
    {
        Harness.LoginToHall();
        UIStateManage.SetState(UI_STATE.PlayerInfoWindow);
        Object.FindObjectOfType<UIPlayerInfo>().OnClickChangeIconBtn();
        Harness.Frames(1);
        UIIconItem[] icons = Object.FindObjectOfType<UIChangeIcon>().GetComponentInChildren<UIItemStorageDerive>().m_ListObj.Select(o => o.GetComponent<UIIconItem>()).ToArray();
        Assert.Equal(GameConfigure.Instance.icons.Count, icons.Length);
        // For a new guest, index 5 must be refused and index 2 accepted, so the icon list needs at
        // least six entries.
        icons[5].OnClickIt();
        Harness.Run(() => Harness.Said("更换头像失败"));
        icons[2].OnClickIt();
        Harness.Run(() => FishGameApp.Instance.DataCenter.GetIcon() == 2);

        Object.FindObjectOfType<UIPlayerInfo>().OnClickFreezeCoinBtn();
        Player.Type("UIFreezeCoin", "input1", "4321");
        Player.Type("UIFreezeCoin", "input2", "4321");
        Object.FindObjectOfType<UIFreezeCoin>().OnClickOKBtn();
        Harness.Run(() => Harness.Said("密码设置成功"));
        // The twice-typed password must arrive in the server's player record as the number 4321.
        Assert.Equal(4321, (int)Harness.Game.Find(SystemInfo.deviceUniqueIdentifier).data.m_goldLockPsw);

        // Logging out and back in makes the unfreeze window appear at login, which is what the
        // wait below checks for.
        ClientNetWork.Instance.DisConnected(NetSockets.NetStoppedReason.kRequestLogOut);
        Harness.Run(() => !FishGameApp.Instance.DataLogin.IsLogin && !ClientNetWork.Instance.IsConnected);
        NetLogicFunc.RequestQuickLogin();
        Harness.Run(() => FishGameApp.Instance.DataLogin.IsLogin && Object.FindObjectOfType<UIUnFreezeCoin>() != null);
        UIUnFreezeCoin unfreeze = Object.FindObjectOfType<UIUnFreezeCoin>();
        // Three wrong entries and a cancel come first; the window is then shown again so the
        // correct password can still be entered.
        for (int i = 0; i < 3; i++)
        {
            Player.Type("UIUnFreezeCoin", "input", "1111");
            unfreeze.OnClickOKBtn();
        }
        unfreeze.OnClickCancelBtn();
        unfreeze.Show(UICamera.mainCamera.gameObject);
        Assert.True(unfreeze.black.activeSelf);
        Player.Type("UIUnFreezeCoin", "input", "4321");
        Object.FindObjectOfType<UIUnFreezeCoin>().OnClickOKBtn();
        // Passes if the window is gone or only inactive after the correct password.
        Assert.False(Object.FindObjectOfType<UIUnFreezeCoin>() != null && Object.FindObjectOfType<UIUnFreezeCoin>().gameObject.activeInHierarchy);
    }
}
